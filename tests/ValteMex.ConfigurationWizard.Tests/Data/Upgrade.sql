/* Views of the module */
create table Module_Settings (Name nvarchar(50), Value nvarchar(200))
GO
create view [dbo].[Module_View] as select Name from Module_Settings
go

  Go  
insert into Module_Settings values ('Version', '1.0') /* inline comment */
go
select 'never run: no closing go'

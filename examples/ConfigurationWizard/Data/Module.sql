create table Module_Settings (Name nvarchar(50), Value nvarchar(200))
go
insert into Module_Settings values ('Version', '1.0')
go

-- Tables the topology calculation's result processors write (TopologyResultStorage).
CREATE TABLE TopologyCalculatedConnections (
    SourceNodeID int NOT NULL,
    SourceInterfaceID int NULL,
    MappedNodeID int NOT NULL,
    MappedInterfaceID int NULL,
    DataSourceNodeID int NOT NULL,
    LayerType nvarchar(50) NOT NULL,
    LinkType nvarchar(100) NULL,
    SrcType nvarchar(100) NULL,
    DestType nvarchar(100) NULL,
    SourcePort int NOT NULL,
    TargetMac nvarchar(20) NULL,
    SubnetCidr nvarchar(50) NULL
);

CREATE TABLE TopologyNetworkSegments (
    NodeID int NOT NULL,
    SubnetIP nvarchar(50) NULL,
    SubnetMask nvarchar(50) NULL,
    RangeStart nvarchar(50) NULL,
    RangeEnd nvarchar(50) NULL
);

CREATE TABLE TopologyVirtualizationRoles (
    NodeID int NOT NULL,
    RoleType nvarchar(50) NOT NULL,
    GuestIPAddress nvarchar(50) NOT NULL
);

CREATE TABLE TopologyCalculationNodes (
    NodeID int NOT NULL,
    CalculationNodeID int NOT NULL,
    SysName nvarchar(255) NULL
);

-- The WPServer tables of the prism database (PostgreSQL schema prism): routings, their command
-- lines and parameters, the routings' other databases, transfers, the system log and the e-mail
-- queue. Only the columns the code uses.
create schema if not exists prism;

-- A routing: one server object's job (WELTEREN.WPServer.Common.RoutingData, ThunderConfig).
create table if not exists prism.web_routing (
    routing_id serial primary key,
    location_id int not null default 0,
    transfer_type_id int not null default 0,
    last_reported_error timestamp
);

-- A routing's command lines (WPServerUtil formCmd); their "Name=Value" lines are the routing's
-- parameters (RoutingData.GetParamInt / GetParamString).
create table if not exists prism.web_commandline (
    wclid serial primary key,
    type int not null default 0,
    routing_id int not null,
    commandline varchar(4000)
);

-- Further databases the service runs routings for, by ODBC DSN (WPServerUtil GlobalFunctions).
create table if not exists prism.web_routing_ex (
    wrxid serial primary key,
    dsn varchar(128) not null
);

-- A routing's transfers: the newest row is the routing's current transfer, Status holds
-- ServicePeriodic.StatusTypes (1 start, 2 processing, 3 success, 4 error).
create table if not exists prism.web_transfer (
    webtransferid serial primary key,
    routing_id int not null,
    status int not null,
    transferdate timestamp not null
);

create table if not exists prism.systemparameters (
    sysparamid serial primary key,
    paramtype int not null,
    locationid int not null default 0,
    paramvalue varchar(4000),
    defaultvalue varchar(4000)
);

create table if not exists prism.systemlog (
    systemlogid serial primary key,
    logdate timestamp not null default now(),
    locationid int, transactionid int, applicationid int, moduleid int, reasoncodeid int,
    typecodeid int, appcode int, apptext varchar(4000), odbctext varchar(4000),
    nativedbcode int, nativedbtext varchar(255), webtransferid int, webtransferdtlid int
);

-- The stored procedure SP_SystemLog_Entry_Add; returns 0.
create or replace function prism.sp_systemlog_entry_add(locationid int, transactionid int,
    applicationid int, moduleid int, reasoncodeid int, typecodeid int, appcode int,
    apptext varchar, odbctext varchar, nativedbcode int, nativedbtext varchar,
    webtransferid int, webtransferdtlid int) returns int language sql as $$
    insert into prism.systemlog (locationid, transactionid, applicationid, moduleid, reasoncodeid,
        typecodeid, appcode, apptext, odbctext, nativedbcode, nativedbtext, webtransferid,
        webtransferdtlid)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13);
    select 0;
$$;

-- The e-mail queues that EmailQueueService sends (UGlobals.WpServerEmailQueueTypes).
create table if not exists prism.emailqueuetype (
    emailqueuetypeid int primary key,
    description varchar(50) not null
);
insert into prism.emailqueuetype values (1, 'Rental'), (2, 'Error'), (3, 'Edi'), (4, 'Cto'), (5, 'TrackingNumber')
    on conflict do nothing;

create table if not exists prism.emailqueue (
    emailqueueid serial primary key,
    emailqueuetypeid int not null references prism.emailqueuetype,
    id int not null
);

-- master: a PostgreSQL schema (see db/prism.sql and stubs/SqlServer/Program.cs).
drop schema if exists master cascade;
create schema master;

-- Linked servers (ThunderConnection looks up "wpics"); none here: wpics is this same server.
create table master.servers (name varchar(128) not null, data_source varchar(4000));

-- fn_varbintohexstr: binary as '0x' and its hex digits.
create function master.fn_varbintohexstr(bytea) returns text language sql immutable as $$select '0x' || encode($1, 'hex')$$;

-- msdb: a PostgreSQL schema (see db/prism.sql and stubs/SqlServer/Program.cs).
drop schema if exists msdb cascade;
create schema msdb;

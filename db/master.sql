-- master: a PostgreSQL schema (see db/prism.sql and stubs/SqlServer/Program.cs).
drop schema if exists master cascade;
create schema master;

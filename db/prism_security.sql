-- prism_security: a PostgreSQL schema (see db/prism.sql and stubs/SqlServer/Program.cs).
drop schema if exists prism_security cascade;
create schema prism_security;

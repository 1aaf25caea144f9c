-- prism_security: a PostgreSQL schema (see db/prism.sql and stubs/SqlServer/Program.cs).
drop schema if exists prism_security cascade;
create schema prism_security;

-- The users, who are the registers' cashiers (WELTEREN.WPServer.Standard.ThunderExports.Prism_SecurityDataContext);
-- Password the salted hash and CryptPassword the encryption of a user's password (prism.SP_UpdateInfo).
create table prism_security.PrismUser (
    SUID int primary key, UserName varchar(30), Name varchar(80), Password varchar(255), fDisabled tinyint,
    fMustChange tinyint, CryptPassword varchar(255)
);

-- Stand-in for Microsoft SQL Server: the T-SQL built-ins that the stand-in leaves to PostgreSQL, in the
-- public schema (on every search path). Loaded by scripts/db-start.sh before db/*.sql.
create or replace function public.getdate() returns timestamp language sql volatile as 'select clock_timestamp()::timestamp';
create or replace function public.len(text) returns int language sql immutable as 'select length(rtrim($1))';
-- string + string
drop operator if exists public.+ (text, text);
create operator public.+ (leftarg = text, rightarg = text, function = textcat);
-- DATEADD(part, n, date); the stand-in quotes the part
create or replace function public.dateadd(text, int, timestamp) returns timestamp language sql immutable as $$
select $3 + $2 * case lower($1) when 'yy' then interval '1 year' when 'yyyy' then interval '1 year' when 'year' then interval '1 year'
  when 'mm' then interval '1 month' when 'm' then interval '1 month' when 'month' then interval '1 month'
  when 'wk' then interval '1 week' when 'ww' then interval '1 week' when 'week' then interval '1 week'
  when 'hh' then interval '1 hour' when 'hour' then interval '1 hour' when 'mi' then interval '1 minute' when 'n' then interval '1 minute'
  when 'minute' then interval '1 minute' when 'ss' then interval '1 second' when 's' then interval '1 second' when 'second' then interval '1 second'
  else interval '1 day' end $$;
-- bit: SQL Server converts an int to bit where a value is stored (insert, update); PostgreSQL's int-to-boolean cast
-- is explicit only, so it is made an assignment cast.
update pg_catalog.pg_cast set castcontext = 'a' where castsource = 'int'::regtype and casttarget = 'boolean'::regtype;
-- tinyint: a table or view column of this domain goes out as tinyint (Session.TinyInt), other smallints as smallint.
do $$ begin create domain public.tinyint as smallint check (value between 0 and 255); exception when duplicate_object then null; end $$;
-- SQL Server's SQL logins and their passwords (LOGIN7 is checked against them; ALTER LOGIN ... WITH PASSWORD changes
-- one): the logins that the code, scripts, examples and tests use. Made anew on every start.
drop table if exists public.sql_logins;
create table public.sql_logins (name varchar(128) primary key, password varchar(128) not null);
insert into public.sql_logins values ('wpserver', 'CHANGE_ME'), ('pos', 'pos'), ('cashier1', 'register1');

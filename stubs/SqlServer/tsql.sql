-- Stand-in for Microsoft SQL Server: the T-SQL built-ins that the stand-in leaves to PostgreSQL, in the
-- public schema (on every search path). Loaded by scripts/db-start.sh before db/*.sql.
create or replace function public.getdate() returns timestamp language sql volatile as 'select clock_timestamp()::timestamp';
create or replace function public.len(text) returns int language sql immutable as 'select length(rtrim($1))';
-- string + string
drop operator if exists public.+ (text, text);
create operator public.+ (leftarg = text, rightarg = text, function = textcat);
-- tinyint: a table or view column of this domain goes out as tinyint (Session.TinyInt), other smallints as smallint.
do $$ begin create domain public.tinyint as smallint check (value between 0 and 255); exception when duplicate_object then null; end $$;

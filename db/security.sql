-- The key material and the passwords of prism (loaded after prism.sql and prism_security.sql; conventions as there):
-- the locking parameters and seed B that 004's password dialogs (formChangeUserPassword, formSecurePassword) and 007's
-- cashier export (ThunderExports/CashierExport) build their keys from, the users' stored passwords and the hashes of
-- replaced passphrases. No licence key (SystemParameters 4222) and no hardware string (4221).
set search_path = prism, public;

-- P_GetLockingParameter (SelvaNix.GlobalFunctions.GetLockingParam): the value of a parameter type at a location, one
-- string. Each type has one row there, so GroupingId (12026, the group of the locking parameters) is not needed.
create function P_GetLockingParameter(LocationId int, ParamType int, GroupingId int) returns varchar language sql stable as $$
    select ParamValue from SystemParameters where LocationID = $1 and ParamType = $2
$$;

-- WP_SeedReadBeta (SelvaNix.GlobalFunctions.GetSeedB: one row, one int column SeedB). 003's procedure reads seed B
-- from Windows' CNG key store (CNGAccess, the key HUSKERKEYG3<instance>), which cannot be had here: this one-row
-- table stands in for that key store.
create table SeedKeyStore (SeedB int not null);
create function WP_SeedReadBeta() returns table (SeedB int) language sql stable as 'select SeedB from SeedKeyStore';

-- The key material, made once with the project's own classes (004's Decryptor63Wrapper and AESRijndael): seed A
-- (SystemParameters 83) and seed B make the decryptor (GenerateDecryptor mode 1) that, with the salt (2505), PCI,
-- decrypts the universal passphrase (2563). A passphrase kept encrypted with the universal passphrase (PCI, no salt):
-- 2013, one of the types whose old values formSecurePassword keeps (old-password type 2).
insert into SystemParameters (ParamType, ParamValue) values (83, '-1590261456'), (2505, 'kHFWO+njhOD7pC4VyQMFjQ=='),
    (2563, 'BLMHkPgapzfTaQhn0E+183XoYQnFQFx6mP3wDG1Kvq9HiQHnBEl+i9g9vRHHg8xconvaW+yO8/9ClhgwMIkb0Q=='),
    (2013, 'jDItKxH5hvIhYMQrgpXt1ZHHCTdCd3uvtb+OHU7IP12s8zzNOQzviSE9FoHpvgk1');
insert into SeedKeyStore values (-2010776489);

-- SP_UpdateInfo (formChangeUserPassword, after the login's password changed): the user's salted hash and encrypted
-- password.
create function SP_UpdateInfo(userName varchar, hash varchar, cryptPass varchar) returns void language sql as $$
    update prism_security.PrismUser set Password = $2, CryptPassword = $3 where UserName = $1
$$;
-- A cashier whose password must change; the SQL Server stand-in keeps the login cashier1.
insert into prism_security.PrismUser (SUID, UserName, Name, fDisabled, fMustChange) values (1, 'cashier1', 'Pat Lee', 0, 1);

-- OldPassword (formSecurePassword.SaveData): the hash of a replaced passphrase, its old-password type and the
-- SysParamID of its parameter.
create table OldPassword (OPassTypeId int not null, Password varchar(255) not null, RecordId int not null);

-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty integer,
    shift     varchar(10)
);

-- Reports: coated parts: CoatedQCByDay, CoatedIncomePartHistoryMaster, CoatedIncomePartAndPairOnStorageDataHistoryMaster,
-- CoatedPartPairOnStorageDataHistoryMaster, Report_Coated/CoatedBeforeCheckDetailByDay, Report_Coated/CoatedBeforeCheckDetailMaster
CREATE TABLE IF NOT EXISTS zz_coatedqcbyday_summary ();
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS qc_no varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS create_user varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS matchlabelno varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS partno_category_no varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS pdxz varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS cust_spec varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS deptname varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS result varchar;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS qtyin integer;
ALTER TABLE zz_coatedqcbyday_summary ADD COLUMN IF NOT EXISTS qtyout integer;
CREATE TABLE IF NOT EXISTS zz_partno_category_pinfo ();
ALTER TABLE zz_partno_category_pinfo ADD COLUMN IF NOT EXISTS partno_category_no varchar;
CREATE TABLE IF NOT EXISTS zz_partno_category ();
ALTER TABLE zz_partno_category ADD COLUMN IF NOT EXISTS partno_category_sid varchar;
ALTER TABLE zz_partno_category ADD COLUMN IF NOT EXISTS partno_category_no varchar;
ALTER TABLE zz_partno_category ADD COLUMN IF NOT EXISTS partno_category_name varchar;
CREATE TABLE IF NOT EXISTS zz_in_come_part_summary ();
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS matchno varchar;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS matchcode varchar;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS dw varchar;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS abcount integer;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS department varchar;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS createuser varchar;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS custspec varchar;
ALTER TABLE zz_in_come_part_summary ADD COLUMN IF NOT EXISTS username varchar;
CREATE TABLE IF NOT EXISTS zz_coated_onstorage_summary ();
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS custspec varchar;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS matchno varchar;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS matchcode varchar;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS dw varchar;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS abcount integer;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS department varchar;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_coated_onstorage_summary ADD COLUMN IF NOT EXISTS username varchar;
CREATE TABLE IF NOT EXISTS zz_coated_record ();
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS type varchar;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS create_user varchar;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS part_type varchar;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS pair varchar;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS lens_no varchar;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS shoot_time varchar;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE zz_coated_record ADD COLUMN IF NOT EXISTS reason varchar;
CREATE TABLE IF NOT EXISTS ad_user ();
ALTER TABLE ad_user ADD COLUMN IF NOT EXISTS account_no varchar;
ALTER TABLE ad_user ADD COLUMN IF NOT EXISTS dept_sid varchar;
CREATE TABLE IF NOT EXISTS ad_department ();
ALTER TABLE ad_department ADD COLUMN IF NOT EXISTS dept_sid varchar;
ALTER TABLE ad_department ADD COLUMN IF NOT EXISTS department varchar;
-- the factory database's function: a user's department
CREATE OR REPLACE FUNCTION fn_get_user_department(varchar) RETURNS varchar AS
  'SELECT dep.department FROM ad_user d JOIN ad_department dep ON dep.dept_sid = d.dept_sid WHERE d.account_no = $1'
  LANGUAGE sql STABLE;

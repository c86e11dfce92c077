-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty integer,
    shift     varchar(10)
);

-- Reports: AB clean and product by M type: ABClearInOut, ABClearInOutByMType, ABCleanOutDetail, ABCleanSCRAP, ProductByMTypeQtySummary
-- dateshift(d): stand-in for the factory database's own function, 'yyyymmdd' of the shift day and the shift
-- (D 08:00-20:00, N 20:00-08:00 counted to the next day, as the pages' "from the day before 20:00" windows read)
CREATE OR REPLACE FUNCTION dateshift(d timestamp) RETURNS varchar AS $$
    SELECT to_char(d + interval '4 hours', 'YYYYMMDD') || CASE WHEN extract(hour FROM d) BETWEEN 8 AND 19 THEN 'D' ELSE 'N' END
$$ LANGUAGE sql IMMUTABLE;
CREATE TABLE IF NOT EXISTS zz_ab_clean_summary ();
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS partno_type varchar;
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS att02 varchar;
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS holes integer;
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS inlot1 integer;
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS inlot integer;
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS outlot1 integer;
ALTER TABLE zz_ab_clean_summary ADD COLUMN IF NOT EXISTS outlot integer;
CREATE TABLE IF NOT EXISTS zz_partno_category_pinfo ();
ALTER TABLE zz_partno_category_pinfo ADD COLUMN IF NOT EXISTS partno_category_no varchar;
ALTER TABLE zz_partno_category_pinfo ADD COLUMN IF NOT EXISTS batch varchar;
CREATE TABLE IF NOT EXISTS zz_abcleanoutdetail_summary ();
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS att02 varchar;
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS lot_1 varchar;
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS attribute_11 varchar;
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS create_user varchar;
ALTER TABLE zz_abcleanoutdetail_summary ADD COLUMN IF NOT EXISTS deptname varchar;
CREATE TABLE IF NOT EXISTS zz_ab_clean_scrap_summary ();
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS create_user varchar;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS fh varchar;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS mtype varchar;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS ptype varchar;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS holes integer;
ALTER TABLE zz_ab_clean_scrap_summary ADD COLUMN IF NOT EXISTS reason varchar;
CREATE TABLE IF NOT EXISTS zz_productbymtypeqty_summary ();
ALTER TABLE zz_productbymtypeqty_summary ADD COLUMN IF NOT EXISTS create_day varchar(10);
ALTER TABLE zz_productbymtypeqty_summary ADD COLUMN IF NOT EXISTS mtype varchar;
ALTER TABLE zz_productbymtypeqty_summary ADD COLUMN IF NOT EXISTS inqty integer;
ALTER TABLE zz_productbymtypeqty_summary ADD COLUMN IF NOT EXISTS outqty integer;
ALTER TABLE zz_productbymtypeqty_summary ADD COLUMN IF NOT EXISTS wqty integer;

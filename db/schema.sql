-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty numeric,
    shift     varchar(10)
);

-- Reports: MTF check-out and assembly check-out lens: Report/MTFCheckOutByHour, Report/MTFCheckOutDetail, Report/AssemblyCheckOutLensByDay, Report/AssemblyCheckOutLensByHour, Report/AssemblyCheckOutLensDetail
CREATE TABLE IF NOT EXISTS zz_mtfcheckout_summary ();
ALTER TABLE zz_mtfcheckout_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_mtfcheckout_summary ADD COLUMN IF NOT EXISTS eqp_no varchar;
ALTER TABLE zz_mtfcheckout_summary ADD COLUMN IF NOT EXISTS deptname varchar;
ALTER TABLE zz_mtfcheckout_summary ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE zz_mtfcheckout_summary ADD COLUMN IF NOT EXISTS peid_xz varchar;
ALTER TABLE zz_mtfcheckout_summary ADD COLUMN IF NOT EXISTS defectlot_qty integer;
ALTER TABLE zz_mtfcheckout_summary ADD COLUMN IF NOT EXISTS create_user varchar;
CREATE TABLE IF NOT EXISTS zz_ascheckoutlens_summary ();
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS create_user varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS deptname varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS deptno varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS lot_2 varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS gtype_no varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS pd_xz varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS eqp_no varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS eqp_name varchar;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS yield numeric;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS new_quantity numeric;
ALTER TABLE zz_ascheckoutlens_summary ADD COLUMN IF NOT EXISTS period_endtime varchar;

-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty integer,
    shift     varchar(10)
);

-- Reports: assembly LV and vacuum: Report_AssemblyLV/AssemblyLVMoveStationCheckDetailReportMaster, Report_AssemblyLV/AssemblyLVtoQReportMaster, Report/LensToVacuumReportMaster, Report/LVToVacuumReportMaster, Report/VacuumBarCodeReport
CREATE TABLE IF NOT EXISTS zz_partno_category ();
ALTER TABLE zz_partno_category ADD COLUMN IF NOT EXISTS partno_category_sid varchar;
ALTER TABLE zz_partno_category ADD COLUMN IF NOT EXISTS partno_category_no varchar;
ALTER TABLE zz_partno_category ADD COLUMN IF NOT EXISTS partno_category_name varchar;
CREATE TABLE IF NOT EXISTS zz_partno_category_pd_pag ();
ALTER TABLE zz_partno_category_pd_pag ADD COLUMN IF NOT EXISTS partno_category_sid varchar;
ALTER TABLE zz_partno_category_pd_pag ADD COLUMN IF NOT EXISTS customers varchar;
CREATE TABLE IF NOT EXISTS zz_partno_category_custpn ();
ALTER TABLE zz_partno_category_custpn ADD COLUMN IF NOT EXISTS partno_category_sid varchar;
ALTER TABLE zz_partno_category_custpn ADD COLUMN IF NOT EXISTS customers varchar;
ALTER TABLE zz_partno_category_custpn ADD COLUMN IF NOT EXISTS type varchar;
ALTER TABLE zz_partno_category_custpn ADD COLUMN IF NOT EXISTS gseo_partno varchar;
CREATE TABLE IF NOT EXISTS zz_as_move_station_summary ();
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS lvbarcode varchar;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS username varchar;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS qty integer;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS department varchar;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS ngbarcode varchar;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS titleqty integer;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS charcterqty integer;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS supeiqty integer;
ALTER TABLE zz_as_move_station_summary ADD COLUMN IF NOT EXISTS appearqty integer;
CREATE TABLE IF NOT EXISTS zz_vcm_to_q_summary ();
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS qc_no varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS wo varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS gseopn varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS customer varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS shiftcode varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS lvtoqqty integer;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
CREATE TABLE IF NOT EXISTS zz_lens_to_vacuum_summary ();
ALTER TABLE zz_lens_to_vacuum_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_lens_to_vacuum_summary ADD COLUMN IF NOT EXISTS customer varchar;
ALTER TABLE zz_lens_to_vacuum_summary ADD COLUMN IF NOT EXISTS innerbox varchar;
ALTER TABLE zz_lens_to_vacuum_summary ADD COLUMN IF NOT EXISTS box_qty integer;
ALTER TABLE zz_lens_to_vacuum_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
CREATE TABLE IF NOT EXISTS zz_vcm_to_vacuum_summary ();
ALTER TABLE zz_vcm_to_vacuum_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_vcm_to_vacuum_summary ADD COLUMN IF NOT EXISTS customer varchar;
ALTER TABLE zz_vcm_to_vacuum_summary ADD COLUMN IF NOT EXISTS innerbox varchar;
ALTER TABLE zz_vcm_to_vacuum_summary ADD COLUMN IF NOT EXISTS box_qty integer;
ALTER TABLE zz_vcm_to_vacuum_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
CREATE TABLE IF NOT EXISTS zz_vacuumbarcodereport_summary ();
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS match_no varchar;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS pkgplate_barcode varchar;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS gkind varchar;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS gseo_pin varchar;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS cust varchar;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS shift_dep varchar;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS fqc_no varchar;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS test_num integer;
ALTER TABLE zz_vacuumbarcodereport_summary ADD COLUMN IF NOT EXISTS test_resault varchar;

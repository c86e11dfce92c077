-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty integer,
    shift     varchar(10)
);

-- Reports: assembly MTF and lens/LV to Q: AssemblyMTFWIPReportMaster, AssemblyMTFFirstReportMaster,
-- AssemblyMTFFirstDailyReportMaster, AssemblyLensToQ_HourReportMaster, AssemblyLV_HourToQ_ReportMaster
CREATE TABLE IF NOT EXISTS wp_lot ();
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS lot_sid varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS wo varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_01 varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_02 varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS status varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS operation varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS fun_name varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS update_user varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS update_date timestamp;
CREATE TABLE IF NOT EXISTS wp_lot_hist ();
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS lot_sid varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS action_link_sid varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS action varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS application_name varchar;
CREATE TABLE IF NOT EXISTS wp_eqp_trace ();
ALTER TABLE wp_eqp_trace ADD COLUMN IF NOT EXISTS action_link_sid varchar;
ALTER TABLE wp_eqp_trace ADD COLUMN IF NOT EXISTS action varchar;
ALTER TABLE wp_eqp_trace ADD COLUMN IF NOT EXISTS eqp_no varchar;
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
ALTER TABLE zz_partno_category_custpn ADD COLUMN IF NOT EXISTS gseo_partno varchar;
ALTER TABLE zz_partno_category_custpn ADD COLUMN IF NOT EXISTS type varchar;
CREATE TABLE IF NOT EXISTS zz_hr_emp_info ();
ALTER TABLE zz_hr_emp_info ADD COLUMN IF NOT EXISTS empno varchar;
ALTER TABLE zz_hr_emp_info ADD COLUMN IF NOT EXISTS deptname varchar;
-- the factory database's function giving a user's department (its body was not kept): the employee's DEPTNAME
CREATE OR REPLACE FUNCTION fn_get_user_department(varchar) RETURNS varchar LANGUAGE sql
    AS 'SELECT deptname FROM zz_hr_emp_info WHERE empno = $1';
CREATE TABLE IF NOT EXISTS zz_assemly_first_qc ();
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS matchlabelno varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS eqp_no varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS quantity numeric;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS goodqty numeric;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS yield numeric;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS qcresult varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS create_user varchar;
CREATE TABLE IF NOT EXISTS zz_lens_to_q_summary ();
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS shiftcode varchar;
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS customer varchar;
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS qc_no varchar;
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE zz_lens_to_q_summary ADD COLUMN IF NOT EXISTS lensqty numeric;
CREATE TABLE IF NOT EXISTS zz_vcm_to_q_summary ();
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS shiftcode varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS product varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS gseopn varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS customer varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS qc_no varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE zz_vcm_to_q_summary ADD COLUMN IF NOT EXISTS lvtoqqty integer;

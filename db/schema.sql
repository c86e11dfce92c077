-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty numeric,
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
-- Reports: assembly income lens, VCM single lens, LV lock finish: AssemblyIncomeLensByDay, AssemblyIncomeLensByHour, AssemblyIncomeLensDetail, VCMSingleLensDetail, LVLockFinishDetail
CREATE TABLE IF NOT EXISTS zz_assemblyiclens_summary ();
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS partno_category_no varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS match_code varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS qty numeric;
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS partno varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS black_qty integer;
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS dc_piao varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS fan_no varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS mx_num varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS create_user varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS create_username varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS deptname varchar(40);
ALTER TABLE zz_assemblyiclens_summary ADD COLUMN IF NOT EXISTS ablot varchar(40);
CREATE TABLE IF NOT EXISTS zz_match_label ();
ALTER TABLE zz_match_label ADD COLUMN IF NOT EXISTS partno_category_no varchar(40);
CREATE TABLE IF NOT EXISTS wp_lot ();
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS lot_type varchar(40);
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_01 varchar(40);
CREATE TABLE IF NOT EXISTS zz_vcmsingle_summary ();
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS vcmcode varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS plateno varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS partno varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS matchno varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS gseo_pn varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS qty integer;
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS customer varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS create_user varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS deptname varchar(40);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS sdate varchar(8);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS shift varchar(10);
ALTER TABLE zz_vcmsingle_summary ADD COLUMN IF NOT EXISTS wo varchar(40);
CREATE TABLE IF NOT EXISTS zz_lvlockfinish_summary ();
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS lot varchar(40);
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS create_user varchar(40);
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS shift varchar(10);
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS mtype varchar(40);
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS customer varchar(40);
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS qty integer;
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS period_endtime varchar(40);
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS shiftgroup varchar(40);
ALTER TABLE zz_lvlockfinish_summary ADD COLUMN IF NOT EXISTS sdate varchar(8);
-- the factory database's dateshift(create_date): shift date yyyyMMdd and shift, D 08:00-19:59, N 20:00-07:59 counted to the next day
CREATE OR REPLACE FUNCTION dateshift(d timestamp) RETURNS varchar AS $$
  SELECT to_char(d + interval '4 hours', 'yyyymmdd') || CASE WHEN to_char(d, 'hh24') BETWEEN '08' AND '19' THEN 'D' ELSE 'N' END
$$ LANGUAGE sql;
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

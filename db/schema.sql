-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty integer,
    shift     varchar(10)
);

-- Reports: white part and match: WhitePartMatchQueryPerHour, WhitePartMatchStorageByDay, WhitePartMatchStorageDetail, WhiteQCReport, MatchSingleWIP, MatchLabelResumeReportMaster
CREATE TABLE IF NOT EXISTS zz_whitepmstorage_summary ();
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS shiftgroup varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS matchinetype varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS matchcode varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS stockuser varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS cust_spec varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS lot2 varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS moldtype varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS cavityno varchar;
ALTER TABLE zz_whitepmstorage_summary ADD COLUMN IF NOT EXISTS qty numeric;
CREATE TABLE IF NOT EXISTS zz_whitepartmatch_summary ();
ALTER TABLE zz_whitepartmatch_summary ADD COLUMN IF NOT EXISTS shift_dep varchar;
CREATE TABLE IF NOT EXISTS zz_partno_category ();
ALTER TABLE zz_partno_category ADD COLUMN IF NOT EXISTS partno_category_no varchar;
CREATE TABLE IF NOT EXISTS zz_whiteqcreport_summary ();
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS gtai_no varchar;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS gtai_name varchar;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS g_type varchar;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS xue_no varchar;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS mode_type varchar;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS liao_type varchar;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS cycle_1 numeric;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS jdlv numeric;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS shcut_hole_num integer;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS cut_pcs_num integer;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS test_lose integer;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS single_lose integer;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS cut_person integer;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS real_loss integer;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS shift varchar;
ALTER TABLE zz_whiteqcreport_summary ADD COLUMN IF NOT EXISTS new_type varchar;
CREATE TABLE IF NOT EXISTS zz_matchsinglewip_summary ();
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS gkind varchar;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS gtai_no varchar;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS phan_no varchar;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS mode_type varchar;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS hole_num varchar;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS hole_no varchar;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS b_quantity integer;
ALTER TABLE zz_matchsinglewip_summary ADD COLUMN IF NOT EXISTS pcs_num integer;
CREATE TABLE IF NOT EXISTS zz_mould ();
ALTER TABLE zz_mould ADD COLUMN IF NOT EXISTS partno varchar;
CREATE TABLE IF NOT EXISTS zz_assemly_first_qc ();
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS matchlabelno varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS eqp_no varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS create_user varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS quantity numeric;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS goodqty numeric;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS yield numeric;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS qcresult varchar;
ALTER TABLE zz_assemly_first_qc ADD COLUMN IF NOT EXISTS product varchar;
CREATE TABLE IF NOT EXISTS zz_partno_category_firstin ();
ALTER TABLE zz_partno_category_firstin ADD COLUMN IF NOT EXISTS partno_category_no varchar;
ALTER TABLE zz_partno_category_firstin ADD COLUMN IF NOT EXISTS mix_fpy numeric;
CREATE TABLE IF NOT EXISTS wp_lot ();
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS lot_sid varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS lot_type varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS status varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_02 varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_03 varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_04 varchar;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_14 timestamp;
CREATE TABLE IF NOT EXISTS wp_lot_hist ();
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS lot_sid varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS lot_2 varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS action_link_sid varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS application_name varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS action varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS create_user varchar;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS old_quantity integer;
ALTER TABLE wp_lot_hist ADD COLUMN IF NOT EXISTS new_quantity integer;
CREATE TABLE IF NOT EXISTS wp_lot_eqp_trace ();
ALTER TABLE wp_lot_eqp_trace ADD COLUMN IF NOT EXISTS action_link_sid varchar;
ALTER TABLE wp_lot_eqp_trace ADD COLUMN IF NOT EXISTS lot_sid varchar;
ALTER TABLE wp_lot_eqp_trace ADD COLUMN IF NOT EXISTS eqp_no varchar;
ALTER TABLE wp_lot_eqp_trace ADD COLUMN IF NOT EXISTS action varchar;
CREATE TABLE IF NOT EXISTS wp_lot_transfer ();
ALTER TABLE wp_lot_transfer ADD COLUMN IF NOT EXISTS lot_sid varchar;
ALTER TABLE wp_lot_transfer ADD COLUMN IF NOT EXISTS transfer_qunatity integer;
ALTER TABLE wp_lot_transfer ADD COLUMN IF NOT EXISTS transfer_description varchar;
CREATE TABLE IF NOT EXISTS wp_lot_hist_value ();
ALTER TABLE wp_lot_hist_value ADD COLUMN IF NOT EXISTS action_link_sid varchar;
ALTER TABLE wp_lot_hist_value ADD COLUMN IF NOT EXISTS lot varchar;
ALTER TABLE wp_lot_hist_value ADD COLUMN IF NOT EXISTS column_name varchar;
ALTER TABLE wp_lot_hist_value ADD COLUMN IF NOT EXISTS new_value varchar;
CREATE TABLE IF NOT EXISTS ad_user ();
ALTER TABLE ad_user ADD COLUMN IF NOT EXISTS account_no varchar;
ALTER TABLE ad_user ADD COLUMN IF NOT EXISTS user_name varchar;
-- The factory database's own functions the page SQL calls (not Oracle's, so not in orafce):
-- dateshift(d): the shift day yyyymmdd and the shift, D 08:00-20:00, N 20:00-08:00 counted to the day it ends on
CREATE OR REPLACE FUNCTION dateshift(d timestamp) RETURNS varchar LANGUAGE sql AS
$$ SELECT to_char(d + interval '4 hours', 'yyyymmdd') || CASE WHEN extract(hour FROM d) BETWEEN 8 AND 19 THEN 'D' ELSE 'N' END $$;
-- fn_get_user_name(account): the user's name
CREATE OR REPLACE FUNCTION fn_get_user_name(account varchar) RETURNS varchar LANGUAGE sql AS
$$ SELECT user_name FROM ad_user WHERE account_no = account $$;

-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate     varchar(8),
    gtype_no  varchar(40),
    in_qty    integer,
    oklot_qty integer,
    shift     varchar(10)
);

-- Reports: black part: BlackPartOnStorageMaster, BlackPartOnStorageWIPMaster, BlackPartQCCheck, BlackQCReport, BlackStorageE04G05, BlackToQDataHistoryMaster
CREATE TABLE IF NOT EXISTS zz_blackstoragee04g05_summary ();
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS hour_value varchar(10);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS black_pm varchar(40);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS shift varchar(10);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS deptname varchar(40);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS blacke_no varchar(40);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS black_type varchar(40);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS black_lh varchar(40);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS mtype varchar(40);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS old_operation varchar(40);
ALTER TABLE zz_blackstoragee04g05_summary ADD COLUMN IF NOT EXISTS qty integer;
CREATE TABLE IF NOT EXISTS ad_parameter ();
ALTER TABLE ad_parameter ADD COLUMN IF NOT EXISTS parameter_no varchar(40);
ALTER TABLE ad_parameter ADD COLUMN IF NOT EXISTS parameter_value varchar(100);
CREATE TABLE IF NOT EXISTS pf_partno_type ();
ALTER TABLE pf_partno_type ADD COLUMN IF NOT EXISTS partno_type_sid varchar(40);
ALTER TABLE pf_partno_type ADD COLUMN IF NOT EXISTS partno_type_no varchar(40);
CREATE TABLE IF NOT EXISTS pf_partno ();
ALTER TABLE pf_partno ADD COLUMN IF NOT EXISTS partno varchar(40);
ALTER TABLE pf_partno ADD COLUMN IF NOT EXISTS part_name varchar(100);
ALTER TABLE pf_partno ADD COLUMN IF NOT EXISTS partno_type_sid varchar(40);
ALTER TABLE pf_partno ADD COLUMN IF NOT EXISTS version_spec varchar(40);
CREATE TABLE IF NOT EXISTS pf_partno_category ();
ALTER TABLE pf_partno_category ADD COLUMN IF NOT EXISTS description varchar(100);
CREATE TABLE IF NOT EXISTS zz_mould ();
ALTER TABLE zz_mould ADD COLUMN IF NOT EXISTS partno varchar(40);
ALTER TABLE zz_mould ADD COLUMN IF NOT EXISTS mould_type varchar(40);
ALTER TABLE zz_mould ADD COLUMN IF NOT EXISTS mould_num integer;
ALTER TABLE zz_mould ADD COLUMN IF NOT EXISTS type varchar(20);
CREATE TABLE IF NOT EXISTS wp_lot ();
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_01 varchar(40);
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_03 varchar(40);
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS attribute_04 varchar(40);
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS status varchar(20);
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS fun_name varchar(40);
ALTER TABLE wp_lot ADD COLUMN IF NOT EXISTS next_fun_name varchar(40);
CREATE TABLE IF NOT EXISTS zz_black_qc ();
ALTER TABLE zz_black_qc ADD COLUMN IF NOT EXISTS zz_black_qc_sid varchar(40);
ALTER TABLE zz_black_qc ADD COLUMN IF NOT EXISTS product varchar(40);
ALTER TABLE zz_black_qc ADD COLUMN IF NOT EXISTS mould_type varchar(40);
ALTER TABLE zz_black_qc ADD COLUMN IF NOT EXISTS status varchar(20);
ALTER TABLE zz_black_qc ADD COLUMN IF NOT EXISTS create_date timestamp;
CREATE TABLE IF NOT EXISTS zz_black_qc_result ();
ALTER TABLE zz_black_qc_result ADD COLUMN IF NOT EXISTS zz_black_qc_sid varchar(40);
ALTER TABLE zz_black_qc_result ADD COLUMN IF NOT EXISTS mould_no varchar(10);
ALTER TABLE zz_black_qc_result ADD COLUMN IF NOT EXISTS result varchar(10);
CREATE TABLE IF NOT EXISTS zz_blackpartqccheck_summary ();
ALTER TABLE zz_blackpartqccheck_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_blackpartqccheck_summary ADD COLUMN IF NOT EXISTS black_pin varchar(40);
ALTER TABLE zz_blackpartqccheck_summary ADD COLUMN IF NOT EXISTS batch_no integer;
ALTER TABLE zz_blackpartqccheck_summary ADD COLUMN IF NOT EXISTS pack_num integer;
ALTER TABLE zz_blackpartqccheck_summary ADD COLUMN IF NOT EXISTS qc_num integer;
ALTER TABLE zz_blackpartqccheck_summary ADD COLUMN IF NOT EXISTS qc_no varchar(40);
CREATE TABLE IF NOT EXISTS zz_blackqcreport_summary ();
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS gtai_no varchar(40);
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS gtai_name varchar(100);
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS g_type varchar(40);
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS mode_type varchar(40);
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS liao_type varchar(40);
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS cycle_1 numeric;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS jdlv numeric;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS shcut_hole_num integer;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS cut_pcs_num integer;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS test_lost integer;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS cut_person integer;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS real_loss integer;
ALTER TABLE zz_blackqcreport_summary ADD COLUMN IF NOT EXISTS shift varchar(10);
CREATE TABLE IF NOT EXISTS zz_black_to_q_summary ();
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS blackname varchar(40);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS balckmold varchar(40);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS blackcave varchar(10);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS version_spec varchar(40);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS eqp_no varchar(40);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS description varchar(100);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS lot varchar(40);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS quantity integer;
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS department varchar(40);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS cutuser varchar(40);
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS create_date timestamp;
ALTER TABLE zz_black_to_q_summary ADD COLUMN IF NOT EXISTS user_name varchar(40);

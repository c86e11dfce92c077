-- Tables and columns the report pages read (the factory's Oracle database, here PostgreSQL + orafce).

CREATE TABLE zz_mtfcheckout_summary (
    sdate         varchar(8),
    gtype_no      varchar(40),
    in_qty        integer,
    oklot_qty     numeric,
    shift         varchar(10),
    create_date   timestamp,
    eqp_no        varchar,
    deptname      varchar,
    lot           varchar,
    peid_xz       varchar,
    defectlot_qty integer,
    create_user   varchar
);

CREATE TABLE zz_coatedqcbyday_summary (
    create_date        timestamp,
    qc_no              varchar,
    shift              varchar,
    create_user        varchar,
    matchlabelno       varchar,
    partno_category_no varchar,
    pdxz               varchar,
    cust_spec          varchar,
    deptname           varchar,
    result             varchar,
    qtyin              integer,
    qtyout             integer
);

CREATE TABLE zz_partno_category_pinfo (
    partno_category_no varchar,
    batch              varchar
);

CREATE TABLE wp_lot (
    lot_sid       varchar,
    lot           varchar,
    wo            varchar,
    attribute_01  varchar,
    attribute_02  varchar,
    quantity      integer,
    status        varchar,
    operation     varchar,
    fun_name      varchar,
    update_user   varchar,
    update_date   timestamp,
    lot_type      varchar(40),
    attribute_03  varchar(40),
    attribute_04  varchar(40),
    next_fun_name varchar(40),
    attribute_14  timestamp,
    lot_1         varchar
);

CREATE TABLE wp_lot_hist (
    lot_sid          varchar,
    action_link_sid  varchar,
    action           varchar,
    application_name varchar,
    lot              varchar,
    lot_2            varchar,
    create_user      varchar,
    create_date      timestamp,
    old_quantity     integer,
    new_quantity     integer
);

CREATE TABLE wp_eqp_trace (
    action_link_sid varchar,
    action          varchar,
    eqp_no          varchar
);

CREATE TABLE zz_partno_category (
    partno_category_sid  varchar,
    partno_category_no   varchar,
    partno_category_name varchar
);

CREATE TABLE zz_in_come_part_summary (
    matchno     varchar,
    product     varchar,
    matchcode   varchar,
    dw          varchar,
    abcount     integer,
    quantity    integer,
    department  varchar,
    createuser  varchar,
    create_date timestamp,
    custspec    varchar,
    username    varchar
);

CREATE TABLE zz_coated_onstorage_summary (
    custspec    varchar,
    matchno     varchar,
    product     varchar,
    matchcode   varchar,
    dw          varchar,
    abcount     integer,
    quantity    integer,
    department  varchar,
    create_date timestamp,
    username    varchar
);

CREATE TABLE zz_coated_record (
    type        varchar,
    create_date timestamp,
    create_user varchar,
    part_type   varchar,
    pair        varchar,
    lens_no     varchar,
    shoot_time  varchar,
    quantity    integer,
    reason      varchar
);

CREATE TABLE ad_user (
    account_no varchar,
    dept_sid   varchar,
    user_name  varchar
);

CREATE TABLE ad_department (
    dept_sid   varchar,
    department varchar
);

CREATE TABLE zz_assemblyiclens_summary (
    create_date        timestamp,
    partno_category_no varchar(40),
    match_code         varchar(40),
    qty                numeric,
    partno             varchar(40),
    black_qty          integer,
    dc_piao            varchar(40),
    fan_no             varchar(40),
    mx_num             varchar(40),
    create_user        varchar(40),
    create_username    varchar(40),
    deptname           varchar(40),
    ablot              varchar(40)
);

CREATE TABLE zz_match_label (
    partno_category_no varchar(40)
);

CREATE TABLE zz_vcmsingle_summary (
    create_date timestamp,
    vcmcode     varchar(40),
    plateno     varchar(40),
    partno      varchar(40),
    matchno     varchar(40),
    gseo_pn     varchar(40),
    qty         integer,
    customer    varchar(40),
    create_user varchar(40),
    deptname    varchar(40),
    sdate       varchar(8),
    shift       varchar(10),
    wo          varchar(40)
);

CREATE TABLE zz_lvlockfinish_summary (
    lot            varchar(40),
    create_user    varchar(40),
    create_date    timestamp,
    shift          varchar(10),
    mtype          varchar(40),
    customer       varchar(40),
    qty            integer,
    period_endtime varchar(40),
    shiftgroup     varchar(40),
    sdate          varchar(8)
);

CREATE TABLE zz_ascheckoutlens_summary (
    create_date    timestamp,
    create_user    varchar,
    shift          varchar,
    deptname       varchar,
    deptno         varchar,
    lot            varchar,
    lot_2          varchar,
    gtype_no       varchar,
    pd_xz          varchar,
    eqp_no         varchar,
    eqp_name       varchar,
    yield          numeric,
    quantity       integer,
    new_quantity   numeric,
    period_endtime varchar
);

CREATE TABLE zz_partno_category_pd_pag (
    partno_category_sid varchar,
    customers           varchar
);

CREATE TABLE zz_partno_category_custpn (
    partno_category_sid varchar,
    customers           varchar,
    gseo_partno         varchar,
    type                varchar,
    partno_category_no  varchar,
    drameria_partno     varchar
);

CREATE TABLE zz_hr_emp_info (
    empno    varchar,
    deptname varchar
);

CREATE TABLE zz_assemly_first_qc (
    create_date  timestamp,
    matchlabelno varchar,
    product      varchar,
    eqp_no       varchar,
    create_user  varchar,
    quantity     numeric,
    goodqty      numeric,
    yield        numeric,
    qcresult     varchar
);

CREATE TABLE zz_whitepmstorage_summary (
    create_date  timestamp,
    shiftgroup   varchar,
    shift        varchar,
    matchinetype varchar,
    matchcode    varchar,
    stockuser    varchar,
    cust_spec    varchar,
    lot2         varchar,
    moldtype     varchar,
    cavityno     varchar,
    qty          numeric
);

CREATE TABLE zz_whitepartmatch_summary (
    shift_dep varchar
);

CREATE TABLE zz_whiteqcreport_summary (
    create_date    timestamp,
    gtai_no        varchar,
    gtai_name      varchar,
    g_type         varchar,
    xue_no         varchar,
    mode_type      varchar,
    liao_type      varchar,
    cycle_1        numeric,
    jdlv           numeric,
    shcut_hole_num integer,
    cut_pcs_num    integer,
    test_lose      integer,
    single_lose    integer,
    cut_person     integer,
    real_loss      integer,
    shift          varchar,
    new_type       varchar
);

CREATE TABLE zz_matchsinglewip_summary (
    create_date timestamp,
    gkind       varchar,
    gtai_no     varchar,
    phan_no     varchar,
    mode_type   varchar,
    hole_num    varchar,
    hole_no     varchar,
    b_quantity  integer,
    pcs_num     integer
);

CREATE TABLE zz_mould (
    partno     varchar,
    mould_type varchar(40),
    mould_num  integer,
    type       varchar(20)
);

CREATE TABLE zz_lens_to_q_summary (
    create_date  timestamp,
    shiftcode    varchar,
    product      varchar,
    customer     varchar,
    shift        varchar,
    qc_no        varchar,
    lot          varchar,
    lensqty      numeric,
    wo           varchar,
    matchcode    varchar,
    dw           varchar,
    lenstoqcount integer,
    department   varchar
);

CREATE TABLE zz_vcm_to_q_summary (
    create_date timestamp,
    shiftcode   varchar,
    product     varchar,
    gseopn      varchar,
    customer    varchar,
    shift       varchar,
    qc_no       varchar,
    lot         varchar,
    lvtoqqty    integer,
    wo          varchar
);

CREATE TABLE zz_ab_clean_summary (
    create_date timestamp,
    partno_type varchar,
    att02       varchar,
    holes       integer,
    inlot1      integer,
    inlot       integer,
    outlot1     integer,
    outlot      integer
);

CREATE TABLE zz_abcleanoutdetail_summary (
    create_date  timestamp,
    shift        varchar,
    lot          varchar,
    att02        varchar,
    lot_1        varchar,
    attribute_11 varchar,
    create_user  varchar,
    deptname     varchar
);

CREATE TABLE zz_ab_clean_scrap_summary (
    create_date timestamp,
    shift       varchar,
    create_user varchar,
    fh          varchar,
    mtype       varchar,
    lot         varchar,
    ptype       varchar,
    holes       integer,
    reason      varchar
);

CREATE TABLE zz_productbymtypeqty_summary (
    create_day varchar(10),
    mtype      varchar,
    inqty      integer,
    outqty     integer,
    wqty       integer
);

CREATE TABLE zz_blackstoragee04g05_summary (
    create_date   timestamp,
    hour_value    varchar(10),
    black_pm      varchar(40),
    shift         varchar(10),
    deptname      varchar(40),
    blacke_no     varchar(40),
    black_type    varchar(40),
    black_lh      varchar(40),
    mtype         varchar(40),
    old_operation varchar(40),
    qty           integer
);

CREATE TABLE ad_parameter (
    parameter_no    varchar(40),
    parameter_value varchar(100)
);

CREATE TABLE pf_partno_type (
    partno_type_sid varchar(40),
    partno_type_no  varchar(40)
);

CREATE TABLE pf_partno (
    partno          varchar(40),
    part_name       varchar(100),
    partno_type_sid varchar(40),
    version_spec    varchar(40)
);

CREATE TABLE pf_partno_category (
    description varchar(100)
);

CREATE TABLE zz_black_qc (
    zz_black_qc_sid varchar(40),
    product         varchar(40),
    mould_type      varchar(40),
    status          varchar(20),
    create_date     timestamp
);

CREATE TABLE zz_black_qc_result (
    zz_black_qc_sid varchar(40),
    mould_no        varchar(10),
    result          varchar(10)
);

CREATE TABLE zz_blackpartqccheck_summary (
    create_date timestamp,
    black_pin   varchar(40),
    batch_no    integer,
    pack_num    integer,
    qc_num      integer,
    qc_no       varchar(40)
);

CREATE TABLE zz_blackqcreport_summary (
    create_date    timestamp,
    gtai_no        varchar(40),
    gtai_name      varchar(100),
    g_type         varchar(40),
    mode_type      varchar(40),
    liao_type      varchar(40),
    cycle_1        numeric,
    jdlv           numeric,
    shcut_hole_num integer,
    cut_pcs_num    integer,
    test_lost      integer,
    cut_person     integer,
    real_loss      integer,
    shift          varchar(10)
);

CREATE TABLE zz_black_to_q_summary (
    blackname    varchar(40),
    balckmold    varchar(40),
    blackcave    varchar(10),
    version_spec varchar(40),
    eqp_no       varchar(40),
    description  varchar(100),
    lot          varchar(40),
    quantity     integer,
    department   varchar(40),
    cutuser      varchar(40),
    create_date  timestamp,
    user_name    varchar(40)
);

CREATE TABLE zz_partno_category_firstin (
    partno_category_no varchar,
    mix_fpy            numeric
);

CREATE TABLE wp_lot_eqp_trace (
    action_link_sid varchar,
    lot_sid         varchar,
    eqp_no          varchar,
    action          varchar
);

CREATE TABLE wp_lot_transfer (
    lot_sid              varchar,
    transfer_qunatity    integer,
    transfer_description varchar
);

CREATE TABLE wp_lot_hist_value (
    action_link_sid varchar,
    lot             varchar,
    column_name     varchar,
    new_value       varchar
);

CREATE TABLE zz_as_move_station_summary (
    lvbarcode   varchar,
    username    varchar,
    create_date timestamp,
    qty         integer,
    product     varchar,
    shift       varchar,
    department  varchar,
    ngbarcode   varchar,
    titleqty    integer,
    charcterqty integer,
    supeiqty    integer,
    appearqty   integer
);

CREATE TABLE zz_lens_to_vacuum_summary (
    product     varchar,
    customer    varchar,
    innerbox    varchar,
    box_qty     integer,
    create_date timestamp
);

CREATE TABLE zz_vcm_to_vacuum_summary (
    product     varchar,
    customer    varchar,
    innerbox    varchar,
    box_qty     integer,
    create_date timestamp
);

CREATE TABLE zz_vacuumbarcodereport_summary (
    create_date      timestamp,
    match_no         varchar,
    pkgplate_barcode varchar,
    gkind            varchar,
    gseo_pin         varchar,
    cust             varchar,
    shift_dep        varchar,
    quantity         integer,
    fqc_no           varchar,
    test_num         integer,
    test_resault     varchar
);

CREATE TABLE zz_prostoragereport_summary (
    create_date       timestamp,
    gkind             varchar,
    littlebox_barcode varchar,
    lot_no            varchar,
    littlepkg_num     integer,
    cust              varchar,
    drameria_pin      varchar,
    cust_liaono       varchar,
    pkgplate_barcode  varchar,
    pkgplate_num      integer,
    create_user       varchar,
    period_endtime    varchar
);

CREATE TABLE zz_g05_send_material_summary (
    create_date timestamp,
    wo          varchar,
    product     varchar,
    matchcode   varchar,
    white_qty   integer,
    black_qty   integer
);

CREATE TABLE zz_prod_pkg_lv_lable (
    prod_pkg_lv_lable_no_barcode varchar,
    prod_ship_lv_label_no        varchar,
    partno_category_no           varchar,
    customer                     varchar,
    drameria_pn                  varchar,
    cust_pn                      varchar
);

CREATE TABLE zz_ship_lv_label (
    ship_lv_lable_no         varchar,
    ship_lv_lable_no_barcode varchar,
    create_date              timestamp,
    base_date                date
);

CREATE TABLE zz_vcm_lable (
    vcm_lable_no varchar,
    shift        varchar,
    remark       varchar
);

CREATE TABLE zz_measure_label (
    measure_type varchar,
    label_no     varchar,
    area_name    varchar,
    eqp_no       varchar,
    part_no      varchar,
    p_no         varchar,
    mold_type    varchar,
    create_user  varchar,
    shoot_date   timestamp,
    create_date  timestamp,
    remark       varchar
);

CREATE TABLE zz_wp_qc (
    qc_no       varchar,
    create_date timestamp,
    operation   varchar
);

CREATE TABLE fc_equipment_utilization (
    totaltime        numeric,
    utilization      numeric,
    shift            varchar,
    eqp_no           varchar,
    eqp_name         varchar,
    utilization_date varchar(10)
);

-- The factory database's own functions the page SQL calls (neither Oracle's nor orafce's).
-- the factory database's function: a user's department
CREATE OR REPLACE FUNCTION fn_get_user_department(varchar) RETURNS varchar AS
  'SELECT dep.department FROM ad_user d JOIN ad_department dep ON dep.dept_sid = d.dept_sid WHERE d.account_no = $1'
  LANGUAGE sql STABLE;
-- the factory database's dateshift(create_date): shift date yyyyMMdd and shift, D 08:00-19:59, N 20:00-07:59 counted to the next day
CREATE OR REPLACE FUNCTION dateshift(d timestamp) RETURNS varchar AS $$
  SELECT to_char(d + interval '4 hours', 'yyyymmdd') || CASE WHEN to_char(d, 'hh24') BETWEEN '08' AND '19' THEN 'D' ELSE 'N' END
$$ LANGUAGE sql;
-- fn_get_user_name(account): the factory database's function giving the user's name
CREATE OR REPLACE FUNCTION fn_get_user_name(account varchar) RETURNS varchar LANGUAGE sql AS
$$ SELECT user_name FROM ad_user WHERE account_no = account $$;

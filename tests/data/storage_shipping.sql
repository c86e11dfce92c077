-- ProStorageReport, LensToQCHistoryMaster, G05SendMaterialReportMaster, WarehouseSendLVReportMaster: all codes starting SS
INSERT INTO zz_partno_category (partno_category_sid, partno_category_no, partno_category_name) VALUES ('SSP1', 'SS-M1', 'SS-M1');
INSERT INTO zz_partno_category_pd_pag (partno_category_sid, customers) VALUES ('SSP1', 'SSCUST');
INSERT INTO zz_partno_category_custpn (partno_category_sid, partno_category_no, customers, drameria_partno, type) VALUES
('SSP1', 'SS-M1', 'SSCUST', 'SS-PN1', 'VCM');

-- storage on 2026-04-01: inner box SS-IB01 (500) holds two lots, SS-IB02 (1200) one lot at night; one row on the next day
INSERT INTO zz_prostoragereport_summary (create_date, gkind, littlebox_barcode, lot_no, littlepkg_num, cust, drameria_pin, cust_liaono,
  pkgplate_barcode, pkgplate_num, create_user, period_endtime) VALUES
('2026-04-01 09:10:00', 'SS-M1', 'SS-IB01', 'SS-L01', 500, 'SSCUST', 'SS-PN1', 'SS-CP1', 'SS-OB01', 300, 'SSU1', '10:00'),
('2026-04-01 09:20:00', 'SS-M1', 'SS-IB01', 'SS-L02', 500, 'SSCUST', 'SS-PN1', 'SS-CP1', 'SS-OB01', 200, 'SSU1', '10:00'),
('2026-04-01 21:30:00', 'SS-M1', 'SS-IB02', 'SS-L03', 1200, 'SSCUST', 'SS-PN1', 'SS-CP1', 'SS-OB02', 1200, 'SSU2', '22:00'),
('2026-04-02 09:00:00', 'SS-M1', 'SS-IB03', 'SS-L04', 999, 'SSCUST', 'SS-PN1', 'SS-CP1', 'SS-OB03', 999, 'SSU1', '10:00');

-- lens to Q, working day 2026-04-02 (04-01 20:00 .. 04-02 20:00): QC SSQ1 at night (300 + 200), SSQ2 by day (150); two outside it
INSERT INTO zz_lens_to_q_summary (create_date, qc_no, lot, wo, product, matchcode, dw, lensqty, lenstoqcount, customer, department, shiftcode) VALUES
('2026-04-01 19:00:00', 'SSQ0', 'SS-LOT0', 'SSWO1', 'SS-M1', 'MC01', 'A', 999, 1, 'SSCUST', '组装一课', 'SS甲班'),
('2026-04-01 22:00:00', 'SSQ1', 'SS-LOT1', 'SSWO1', 'SS-M1', 'MC01', 'A', 300, 1, 'SSCUST', '组装一课', 'SS甲班'),
('2026-04-02 03:00:00', 'SSQ1', 'SS-LOT2', 'SSWO1', 'SS-M1', 'MC01', 'B', 200, 1, 'SSCUST', '组装一课', 'SS甲班'),
('2026-04-02 10:00:00', 'SSQ2', 'SS-LOT3', 'SSWO2', 'SS-M1', 'MC02', 'A', 150, 2, 'SSCUST', '组装二课', 'SS乙班'),
('2026-04-02 20:30:00', 'SSQ3', 'SS-LOT4', 'SSWO2', 'SS-M1', 'MC02', 'A', 999, 1, 'SSCUST', '组装二课', 'SS乙班');

-- G05 material sent, working day 2026-04-03: hour 04-02 21 (white 100 + 60, black 50 + 40), hour 04-03 09 (200, 0); two outside it
INSERT INTO zz_g05_send_material_summary (create_date, wo, product, matchcode, white_qty, black_qty) VALUES
('2026-04-02 19:59:00', 'SSWO1', 'SS-M1', 'SSMC1', 999, 999),
('2026-04-02 21:10:00', 'SSWO1', 'SS-M1', 'SSMC1', 100, 50),
('2026-04-02 21:40:00', 'SSWO1', 'SS-M1', 'SSMC1', 60, 40),
('2026-04-03 09:30:00', 'SSWO2', 'SS-M1', 'SSMC2', 200, 0),
('2026-04-03 20:00:00', 'SSWO2', 'SS-M1', 'SSMC2', 999, 999);

-- L+V shipped on base date 2026-04-04: label SSSHIP1 (boxes SSVCM1 100, SSVCM2 150), SSSHIP2 at night (SSVCM3 80); SSSHIP3 on 04-05
INSERT INTO zz_ship_lv_label (ship_lv_lable_no, ship_lv_lable_no_barcode, create_date, base_date) VALUES
('SSSHIP1', 'SSSHIPBC1', '2026-04-04 10:00:00', '2026-04-04'),
('SSSHIP2', 'SSSHIPBC2', '2026-04-04 22:00:00', '2026-04-04'),
('SSSHIP3', 'SSSHIPBC3', '2026-04-05 10:00:00', '2026-04-05');
INSERT INTO zz_prod_pkg_lv_lable (prod_pkg_lv_lable_no_barcode, prod_ship_lv_label_no, partno_category_no, customer, drameria_pn, cust_pn) VALUES
('SSPKG1', 'SSSHIP1', 'SS-M1', 'SSCUST', 'SS-PN1', 'SS-CP1'),
('SSPKG2', 'SSSHIP2', 'SS-M1', 'SSCUST', 'SS-PN1', 'SS-CP1'),
('SSPKG3', 'SSSHIP3', 'SS-M1', 'SSCUST', 'SS-PN1', 'SS-CP1');
INSERT INTO wp_lot (lot, lot_1, quantity) VALUES ('SSVCM1', 'SSPKG1', 100), ('SSVCM2', 'SSPKG1', 150), ('SSVCM3', 'SSPKG2', 80), ('SSVCM4', 'SSPKG3', 999);
INSERT INTO zz_vcm_lable (vcm_lable_no, shift, remark) VALUES
('SSVCM1', 'SSA班', '首批'), ('SSVCM2', 'SSA班', ''), ('SSVCM3', 'SSB班', ''), ('SSVCM4', 'SSA班', '');

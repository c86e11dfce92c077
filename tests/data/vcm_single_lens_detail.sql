-- VCMSingleLensDetail: three rows in the shift day 2026-02-12 (2026-02-11 20:00 to 2026-02-12 20:00), one at its end
INSERT INTO zz_vcmsingle_summary (create_date, vcmcode, plateno, partno, matchno, gseo_pn, qty, customer, create_user, deptname, sdate, shift, wo) VALUES
('2026-02-11 22:15:00', 'VCM0001', 'PL01', 'VC7A', 'MT01', 'GS-01', 1200, 'CUSTV', 'E7001', 'VGRP1', '20260212', 'N', 'WO7001'),
('2026-02-12 10:00:00', 'VCM0002', 'PL02', 'VC7B', 'MT02', 'GS-02', 800, 'CUSTV', 'E7002', 'VGRP2', '20260212', 'D', 'WO7002'),
('2026-02-12 11:00:00', 'VCM0003', 'PL02', 'VC7B', 'MT02', 'GS-02', 250, 'CUSTV', 'E7002', 'VGRP2', '20260212', 'D', 'WO7002'),
('2026-02-12 20:00:00', 'VCM0004', 'PL03', 'VC7A', 'MT01', 'GS-01', 999, 'CUSTV', 'E7001', 'VGRP1', '20260213', 'N', 'WO7003');
-- a row of the shift day 2026-02-13 without a quantity
INSERT INTO zz_vcmsingle_summary (create_date, vcmcode, plateno, partno, matchno, gseo_pn, qty, customer, create_user, deptname, sdate, shift, wo) VALUES
('2026-02-13 10:00:00', 'VCM0005', 'PL04', 'VC7B', 'MT02', 'GS-02', NULL, 'CUSTV', 'E7002', 'VGRP2', '20260213', 'D', 'WO7004');

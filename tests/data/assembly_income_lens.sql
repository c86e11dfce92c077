-- AssemblyIncomeLensByDay/ByHour/Detail: the shift day 2026-02-10 runs from 2026-02-09 20:00 to 2026-02-10 20:00:
-- five rows in it (two night, three day), one just before and one at its end
INSERT INTO zz_assemblyiclens_summary (create_date, partno_category_no, match_code, qty, partno, black_qty, dc_piao, fan_no, mx_num, create_user, create_username, deptname, ablot) VALUES
('2026-02-09 19:00:00', 'IC5A', 'MA1', 7000, 'BKP01', 70, 'DC5000', 'F1', 'M1-1', 'E5001', '张三', 'ICGRP1', 'AB5000'),
('2026-02-09 21:00:00', 'IC5A', 'MA1', 1500, 'BKP01', 10, 'DC5001', 'F1', 'M1-1', 'E5001', '张三', 'ICGRP1', 'AB5001'),
('2026-02-10 03:00:00', 'IC5A', 'MA1', 500, 'BKP01', 5, 'DC5002', 'F1', 'M1-2', 'E5001', '张三', 'ICGRP1', 'AB5002'),
('2026-02-10 09:00:00', 'IC5A', 'MA1', 1200, 'BKP01', 8, 'DC5003', 'F2', 'M2-1', 'E5002', '李四', 'ICGRP2', 'AB5003'),
('2026-02-10 09:30:00', 'IC5B', 'MB1', 800, 'BKP02', 4, 'DC5004', 'F2', 'M2-2', 'E5002', '李四', 'ICGRP2', 'AB5004'),
('2026-02-10 19:59:00', 'IC5B', 'MB1', 300, 'BKP02', 3, 'DC5005', 'F2', 'M2-2', 'E5002', '李四', 'ICGRP2', 'AB5005'),
('2026-02-10 20:00:00', 'IC5A', 'MA1', 9000, 'BKP01', 90, 'DC5006', 'F1', 'M1-1', 'E5001', '张三', 'ICGRP1', 'AB5006');
INSERT INTO zz_match_label (partno_category_no) VALUES ('IC5A'), ('IC5B');
INSERT INTO wp_lot (lot_type, attribute_01) VALUES ('Black', 'BKP01'), ('Black', 'BKP02');

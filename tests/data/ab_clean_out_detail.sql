-- ABCleanOutDetail: three AB plates cleaned out on 2026-03-05, one on the next day
INSERT INTO zz_abcleanoutdetail_summary (create_date, shift, lot, att02, lot_1, attribute_11, create_user, deptname) VALUES
('2026-03-05 08:30:00', 'D', 'L0305A', 'AB7-F71#A', 'R01', 'K01', 'U801', 'AB7课'),
('2026-03-05 09:10:00', 'D', 'L0305B', 'AB7-F72#B', 'R02', 'K02', 'U802', 'AB7课'),
('2026-03-05 21:40:00', 'N', 'L0305C', 'AB7-F71#A', 'R03', 'K03', 'U801', 'AB7课'),
('2026-03-06 09:00:00', 'D', 'L0306A', 'AB7-F71#A', 'R04', 'K04', 'U801', 'AB7课');
-- sixteen plates on 2026-03-07, one more than the first page of 15 rows holds
INSERT INTO zz_abcleanoutdetail_summary (create_date, shift, lot, att02, lot_1, attribute_11, create_user, deptname)
SELECT timestamp '2026-03-07 08:00:00' + n * interval '10 minutes', 'D', 'L0307-' || n, 'AB7-F71#A', 'R' || n, 'K' || n, 'U801', 'AB7课'
FROM generate_series(1, 16) n;

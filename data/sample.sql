-- Sample data for a database that the program created: sqlite3 client.db < data/sample.sql
INSERT INTO EKau (Id, Name) VALUES (1, 'EKau North');
INSERT INTO DocType (Id, DocTypeComplexDoer, DocTypeComplexCustomer) VALUES (1, 'Doer complex', 'Customer complex');
INSERT INTO Reason (Id, Reason1) VALUES (1, 'Planned repair');
INSERT INTO Affiliation (Id, Name) VALUES (1, 'City grid');
INSERT INTO PsFider (Id, Name) VALUES (1, 'Feeder 7');
INSERT INTO PsReiki (Id, Name) VALUES (1, 'Line 3');

INSERT INTO Repairs (Id, CContractId, Doer, Customer, EKauId, DocTypeId, AccessPointId, Executor, Checker, Position,
    Deleted, Registered, DateWork, FormNum, DateStart, DateEnd, MoreInfo, ReasonId, PsFidersId, PsReikiId,
    WarrantyCase, DispatcherNumber, AffiliationId, FormType, FileName) VALUES
(1, 10, 'Energo Service', 'City Grid', 1, 1, 5, 'Ivanov', 'Petrov', 'Master', 0, 1, '2026-03-02', '12', NULL, NULL, 'Cable joint', 1, 1, NULL, 0, 'D-101', 1, NULL, NULL),
(2, 10, 'Energo Service', 'City Grid', 1, 1, 5, 'Ivanov', 'Petrov', 'Master', 0, 1, '2026-03-10', '12', '2026-03-09 08:00:00', '2026-03-11 17:00:00', 'Pole change', 1, NULL, 1, 0, 'D-102', 1, 'СкПВ-С', 'act2.pdf'),
(3, 10, 'Energo Service', 'City Grid', 1, 1, 5, 'Ivanov', 'Petrov', 'Master', 0, 1, '2026-04-01', '12', '2026-04-01 08:00:00', '2026-04-02 12:00:00', 'Switch repair', 1, 1, NULL, 1, 'D-103', 1, NULL, NULL),
(4, 10, 'Energo Service', 'City Grid', 1, 1, 5, 'Ivanov', 'Petrov', 'Master', 0, 1, '2026-03-15', '9', '2026-03-15 09:00:00', '2026-03-15 18:00:00', 'Insulator', 1, 1, NULL, 0, 'D-104', 1, NULL, NULL),
(5, 10, 'Energo Service', 'City Grid', 1, 1, 5, 'Ivanov', 'Petrov', 'Master', 1, 1, '2026-03-20', '12', NULL, NULL, 'Deleted act', 1, 1, NULL, 0, 'D-105', 1, NULL, NULL),
(6, 10, 'Volt Montage', 'City Grid', 1, 1, 5, 'Ivanov', 'Petrov', 'Master', 0, 1, '2026-04-10', '12', '2026-04-10 08:00:00', '2026-04-11 16:00:00', 'Other doer', 1, 1, NULL, 0, 'D-106', 1, NULL, NULL),
(7, 10, 'Energo Service', 'City Grid', 1, 1, 5, 'Ivanov', 'Petrov', 'Master', 0, 0, '2026-03-25', '12', NULL, NULL, 'Not registered', 1, 1, NULL, 0, 'D-107', 1, NULL, NULL);

INSERT INTO Forms1s (_id, RepairId, FormNum, FormNum1, FormType) VALUES
(1, 1, '12', NULL, NULL), (2, 2, '12', NULL, NULL), (3, 3, '12', NULL, NULL), (4, 4, '9', '12', NULL),
(5, 5, '12', NULL, NULL), (6, 6, '12', NULL, NULL), (7, 7, '12', NULL, NULL);

-- Act 1 has no dates of its own: they come from its two Forms1p rows.
INSERT INTO Forms1ps (Id, Forms1Id, Date, Date2) VALUES
(1, 1, '2026-03-01 08:00:00', '2026-03-03 17:00:00'), (2, 1, '2026-03-04 08:00:00', '2026-03-05 17:00:00');

-- R-1 is a draft without dates; R-3 has no number.
INSERT INTO Reports (Id, Number, FormationDate, StartPeriod, EndPeriod, LastChange, DocDate, DocName) VALUES
(1, 'R-1', NULL, NULL, NULL, '2026-03-05 10:00:00', NULL, NULL),
(2, 'R-2', '2026-03-31 00:00:00', '2026-03-01 00:00:00', '2026-03-31 00:00:00', '2026-04-01 10:00:00', '2026-04-02 00:00:00', 'Register of March'),
(3, NULL, '2026-04-30 00:00:00', '2026-04-01 00:00:00', '2026-04-30 00:00:00', '2026-05-01 10:00:00', '2026-05-04 00:00:00', 'Register of April');

INSERT INTO RepairReport (RepairsId, ReportId) VALUES
(1, 2), (1, 3), (2, 1), (2, 2), (3, 3), (4, 2), (5, 2), (6, 3), (7, 2);

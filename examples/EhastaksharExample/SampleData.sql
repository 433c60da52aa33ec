-- Sample rows for the example (run by the SQL Server stand-in after the shipped schema when
-- the example's database file is new). User 1 works at branches 1 and 2.
INSERT INTO MenuMaster (MenuID, ParentMenuID, MenuName) VALUES (11, 10, 'Clients');
INSERT INTO UserMenuRights (UserNo, MenuID, AccessRight) VALUES (1, 11, '111100');
INSERT INTO FAYearMaster (FAYear) VALUES ('2024-2025'), ('2023-2024');
INSERT INTO CompanyMaster (CompanyNo, CompanyName) VALUES (1, 'Sample Broking');
INSERT INTO BranchMaster (BranchNo, BranchCode, BranchName, CompanyNo) VALUES (1, 'MUM', 'Mumbai', 1), (2, 'PUN', 'Pune', 1);
INSERT INTO UserBranch (UserNo, BranchNo) VALUES (1, 1), (1, 2);
INSERT INTO ExchangeMaster (ExchangeNo, ExchangeCode, ExchangeName) VALUES (1, 'NSE', 'National'), (2, 'BSE', 'Bombay');
INSERT INTO SecurityGroupMaster (SecGrp, ExchangeNo, SecurityGroup, SecurityDesc) VALUES (1, 1, 'EQ', 'Equity'), (2, 2, 'A', 'Group A');
INSERT INTO DepositoryMaster (Id, Code, Name) VALUES (1, 'NSDL', 'NSDL'), (2, 'CDSL', 'CDSL');
INSERT INTO SettlementMast (SettlementNo, SecGrp, FromDate, ToDate) VALUES (2024101, 1, '2024-04-01', '2024-04-02');
INSERT INTO GroupMaster (GroupCode, GroupDesc) VALUES ('G01', 'Retail'), ('G02', 'Corporate');
INSERT INTO FamilyMaster (FamilyCode, FamilyName) VALUES ('F01', 'Shah'), ('F02', 'Rao');
INSERT INTO CustodianMaster (CustodianCode, CustodianName) VALUES ('CU1', 'First Custody');
INSERT INTO ScripMaster (ScripDesc, ScripName) VALUES ('INFY', 'Infosys'), ('TCS', 'Tata Consultancy');
INSERT INTO ClientMaster (ClientCode, ClientName, PANNo, GroupCode, FamilyCode, BranchNo) VALUES
    ('C001', 'Asha Shah', 'AAAPS1234A', 'G01', 'F01', 1), ('C002', 'Ravi Rao', 'BBBPR2345B', 'G01', 'F02', 1),
    ('C003', 'Meera Shah', 'CCCPS3456C', 'G02', 'F01', 2), ('C004', 'Kiran Rao', 'DDDPR4567D', 'G02', 'F02', 2);

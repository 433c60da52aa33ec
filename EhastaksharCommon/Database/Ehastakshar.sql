-- Ehastakshar database schema: the tables the library reads and writes, and the
-- configuration rows the product itself needs. Written in the part of T-SQL that
-- SQLite also takes; GO separates the batches (as sqlcmd runs them).

-- Access rights (stp_GetMatchMenu): AccessRight is six '0'/'1' flags,
-- View, Insert, Update, Delete, Maker, Checker.
CREATE TABLE MenuMaster (MenuID int NOT NULL PRIMARY KEY, ParentMenuID int NOT NULL, MenuName varchar(100) NULL);
CREATE TABLE UserMenuRights (UserNo int NOT NULL, MenuID int NOT NULL, AccessRight char(6) NOT NULL, PRIMARY KEY (UserNo, MenuID));

-- System parameters (stp_GetSystemParamVal, EhastaksharConstant: 911 = settings storage R/I).
CREATE TABLE SystemParam (SysParamNo int NOT NULL PRIMARY KEY, SysParamName varchar(100) NULL, SysParamValue varchar(500) NULL, SysParamValue1 varchar(500) NULL);
CREATE TABLE FreyaCopy (UserName varchar(100) NULL);

-- Licensed exchange segments (stp_GetExSegData): a row is licensed when its LicenseBit is
-- set in the licence value of its SegmentType (E, D, C, X, S).
CREATE TABLE ExSeg (ExchangeCode varchar(10) NOT NULL, SegmentCode varchar(5) NOT NULL, ExSegCode varchar(10) NOT NULL, SegmentType char(1) NOT NULL, LicenseBit int NOT NULL);

-- Error texts (CommonException).
CREATE TABLE EhastaksharErrorMessage (MenuId int NOT NULL, ErrorNo bigint NOT NULL, ErrorLevel varchar(10) NULL, CustmizeMessage varchar(500) NULL);

-- Report filter (stp_FilterData, stp_Get_FilterClientBenList, frmFilter).
CREATE TABLE FAYearMaster (FAYear varchar(9) NOT NULL PRIMARY KEY);
CREATE TABLE CompanyMaster (CompanyNo int NOT NULL PRIMARY KEY, CompanyName varchar(100) NULL);
CREATE TABLE BranchMaster (BranchNo int NOT NULL PRIMARY KEY, BranchCode varchar(10) NOT NULL, BranchName varchar(100) NULL, CompanyNo int NULL);
CREATE TABLE UserBranch (UserNo int NOT NULL, BranchNo int NOT NULL, PRIMARY KEY (UserNo, BranchNo));
CREATE TABLE ExchangeMaster (ExchangeNo int NOT NULL PRIMARY KEY, ExchangeCode varchar(10) NOT NULL, ExchangeName varchar(100) NULL);
CREATE TABLE SecurityGroupMaster (SecGrp int NOT NULL PRIMARY KEY, ExchangeNo int NOT NULL, SecurityGroup varchar(10) NOT NULL, SecurityDesc varchar(100) NULL);
CREATE TABLE DepositoryMaster (Id int NOT NULL PRIMARY KEY, Code varchar(10) NOT NULL, Name varchar(50) NOT NULL);
CREATE TABLE AutoPayinPriority (TransactionType varchar(10) NOT NULL PRIMARY KEY, Description varchar(100) NULL, Priority int NULL, PriorityOn char(1) NULL, TempPriority int NULL, TempPriorityOn char(1) NULL);
CREATE TABLE SettlementMast (SettlementNo bigint NOT NULL, SecGrp int NOT NULL, FromDate datetime NULL, ToDate datetime NULL, PRIMARY KEY (SettlementNo, SecGrp));
CREATE TABLE ClientBeneficiary (BeneficiaryNo int NOT NULL PRIMARY KEY, SourceType varchar(20) NOT NULL, ClientId varchar(20) NOT NULL, BranchNo int NULL, ExchangeNo int NULL);

-- Search dialog (stp_Get_Search_Criteria, stp_SearchData): each search type reads its view.
CREATE TABLE SearchTypeMaster (SearchType varchar(4) NOT NULL PRIMARY KEY, SearchTypeDispText varchar(50) NOT NULL, SearchView varchar(50) NOT NULL);
CREATE TABLE SearchCriteria (SearchType varchar(4) NOT NULL, SearchCode varchar(30) NOT NULL, SearchDispText varchar(50) NOT NULL, DisplayOrder int NOT NULL, PRIMARY KEY (SearchType, SearchCode));
CREATE TABLE ClientMaster (ClientCode varchar(20) NOT NULL PRIMARY KEY, ClientName varchar(100) NULL, PANNo varchar(10) NULL, GroupCode varchar(20) NULL, FamilyCode varchar(20) NULL, BranchNo int NULL);
CREATE TABLE GroupMaster (GroupCode varchar(20) NOT NULL PRIMARY KEY, GroupDesc varchar(100) NULL);
CREATE TABLE FamilyMaster (FamilyCode varchar(20) NOT NULL PRIMARY KEY, FamilyName varchar(100) NULL);
CREATE TABLE CustodianMaster (CustodianCode varchar(20) NOT NULL PRIMARY KEY, CustodianName varchar(100) NULL);
CREATE TABLE ScripMaster (ScripDesc varchar(50) NOT NULL PRIMARY KEY, ScripName varchar(100) NULL);
GO
CREATE VIEW vw_SearchClient AS SELECT ClientCode AS DealerCode, ClientName AS DealerName, PANNo FROM ClientMaster
GO
CREATE VIEW vw_SearchPAN AS SELECT PANNo, ClientCode AS DealerCode, ClientName AS DealerName FROM ClientMaster
GO
CREATE VIEW vw_SearchGroup AS SELECT GroupCode, GroupDesc FROM GroupMaster
GO
CREATE VIEW vw_SearchFamily AS SELECT FamilyCode, FamilyName FROM FamilyMaster
GO
CREATE VIEW vw_SearchCustodian AS SELECT CustodianCode, CustodianName FROM CustodianMaster
GO
CREATE VIEW vw_SearchScrip AS SELECT ScripDesc, ScripName FROM ScripMaster
GO

-- Document signing and delivery (cThreadProcess): the run's error rows and sent documents.
CREATE TABLE ErrorLog (ClientCode varchar(20) NULL, DocumentName varchar(500) NULL, DocumentDate varchar(20) NULL, Error varchar(2000) NULL);
CREATE TABLE tmp_PickNSend (ClientNo varchar(20) NULL, OrgDocumentType varchar(20) NULL, OrgDocumentPath varchar(500) NULL, OrgDocumentName varchar(500) NULL,
    SignedDocumentPath varchar(500) NULL, SignedDocumentName varchar(500) NULL, Status char(1) NULL, SentTo char(1) NULL, DocumentDate varchar(20) NULL,
    ExSegment varchar(10) NULL, GroupNo int NULL, ProcessedBy varchar(20) NULL, ProcessedOn varchar(30) NULL, MachineName varchar(100) NULL,
    EmailIdTo varchar(1000) NULL, EmailIdCC varchar(1000) NULL, IssuedTo varchar(200) NULL, FilePwd varchar(100) NULL);
CREATE TABLE PickNSendMachineStatus (MachineName varchar(100) NOT NULL PRIMARY KEY, Status char(1) NOT NULL, StatusOn datetime NULL);

-- BEATS file conversion (CBeatsFileConvert).
CREATE TABLE ConvertFileHTMLTemplates (Exchange varchar(10) NOT NULL, Segment varchar(5) NOT NULL, DocumentType varchar(10) NOT NULL, DocumentName varchar(100) NULL,
    FileType varchar(10) NOT NULL, HeaderSection text NULL, DetailSection text NULL, FooterSection text NULL, TermsSection text NULL, FileNameConv varchar(200) NULL);
CREATE TABLE ClientRegistration (AddressLine1 varchar(100) NULL, AddressLine2 varchar(100) NULL, AddressCity varchar(50) NULL, AddressState varchar(50) NULL,
    AddressCountry varchar(50) NULL, AddressZipCode varchar(10) NULL, TelephoneNo1 varchar(20) NULL, TelephoneNo2 varchar(20) NULL, FaxNo varchar(20) NULL,
    ContectMailId varchar(100) NULL, Directors varchar(500) NULL, ServiceTaxRegNo varchar(30) NULL, PANGIRNo varchar(20) NULL,
    AdminAddressLine1 varchar(100) NULL, AdminAddressLine2 varchar(100) NULL, AdminAddressCity varchar(50) NULL, AdminAddressZipCode varchar(10) NULL,
    AdminAddressState varchar(50) NULL, AdminTelephoneNo1 varchar(20) NULL, AdminTelephoneNo2 varchar(20) NULL, AdminFaxNo varchar(20) NULL, AdminContectMailId varchar(100) NULL);
CREATE TABLE ExchangeSegment (ExchangeCode varchar(10) NOT NULL, SegmentCode varchar(5) NOT NULL, CompanyName varchar(100) NULL, SEBIRegnNo varchar(30) NULL,
    Memberid varchar(20) NULL, PANGIRNo varchar(20) NULL, DPID varchar(20) NULL, DPName varchar(100) NULL, CMBPID varchar(20) NULL, ClientId varchar(20) NULL);
CREATE TABLE ListofSignature (IssuedTo varchar(200) NOT NULL, DefaultSign char(1) NOT NULL);

-- Database logging (LogHandler WriteToDB): eleven values in this order.
CREATE TABLE tblErrorLog (ErrorTime varchar(30) NULL, UserName varchar(100) NULL, HostName varchar(100) NULL, ApplicationId varchar(100) NULL,
    SeverityLevel varchar(20) NULL, ErrorNumber varchar(20) NULL, ErrorSource varchar(500) NULL, ErrorModuleName varchar(500) NULL,
    ErrorDescription varchar(4000) NULL, InnerExceptionMessage varchar(4000) NULL, ExceptionMessage varchar(4000) NULL);

-- Configuration rows: the search types, their criteria and the conditions (OPRT).
INSERT INTO SearchTypeMaster (SearchType, SearchTypeDispText, SearchView) VALUES
    ('CLNT', 'Client', 'vw_SearchClient'), ('GRUP', 'Group', 'vw_SearchGroup'), ('CUST', 'Custodian', 'vw_SearchCustodian'),
    ('FMLY', 'Family', 'vw_SearchFamily'), ('SCRP', 'Scrip', 'vw_SearchScrip'), ('PAN', 'PAN', 'vw_SearchPAN');
INSERT INTO SearchCriteria (SearchType, SearchCode, SearchDispText, DisplayOrder) VALUES
    ('CLNT', 'DealerCode', 'Client Code', 1), ('CLNT', 'DealerName', 'Client Name', 2), ('CLNT', 'PANNo', 'PAN No', 3),
    ('GRUP', 'GroupCode', 'Group Code', 1), ('GRUP', 'GroupDesc', 'Group Name', 2),
    ('CUST', 'CustodianCode', 'Custodian Code', 1), ('CUST', 'CustodianName', 'Custodian Name', 2),
    ('FMLY', 'FamilyCode', 'Family Code', 1), ('FMLY', 'FamilyName', 'Family Name', 2),
    ('SCRP', 'ScripDesc', 'Scrip', 1), ('SCRP', 'ScripName', 'Scrip Name', 2),
    ('PAN', 'PANNo', 'PAN No', 1), ('PAN', 'DealerCode', 'Client Code', 2), ('PAN', 'DealerName', 'Client Name', 3),
    ('OPRT', 'EQ', 'EQUALS', 1), ('OPRT', 'BW', 'BEGINS WITH', 2), ('OPRT', 'EW', 'ENDS WITH', 3),
    ('OPRT', 'CT', 'CONTAINS', 4), ('OPRT', 'BT', 'BETWEEN', 5);

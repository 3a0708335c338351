-- Seed data: every id that web.config's appSettings name exists here. The admin logs in as admin / admin.
INSERT INTO Departments (Id, DepartmentName) VALUES (1, 'Roads');
INSERT INTO EnquiryCategories (Id, DepartmentId, CategoryName, AvailableForSelection) VALUES (1, 1, 'General', 1);
INSERT INTO UserGroups (Id, GroupName) VALUES (1, 'Staff');
INSERT INTO UserRoles (Id, `Rank`, RoleName, RoleDescription) VALUES
  (1, 1, 'System Admin', 'Administers the whole system'),
  (2, 2, 'Department Admin', 'Administers the enquiries of a department or group'),
  (3, 3, 'User', 'Logs and works on enquiries');
INSERT INTO Users (Id, DepartmentId, UserGroupId, Username, Password, Email, DisplayName, FirstPointOfContact, AreaCovered, IsActive)
  VALUES (1, 1, 1, 'admin', 'admin', 'admin@ccs.example', 'System Administrator', 1, '', 1);
INSERT INTO UserUserRoles (UserId, UserRoleId) VALUES (1, 1);
INSERT INTO EnquiryClassifications (Id, Classification) VALUES (1, 'Service Request');
INSERT INTO EnquirySources (Id, SourceName) VALUES (1, 'Telephone'), (2, 'Email'), (3, 'Fix Your Street');

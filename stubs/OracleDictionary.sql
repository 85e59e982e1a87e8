-- The stand-in server's data dictionary (see Devart.Data.Oracle/OracleConnection.cs): the views and
-- V$ views that the code reads, as plain tables with the columns it reads. Tests and tries fill
-- the rows: the users (the one logged on among them), their objects, the version banner.
-- Run it in SQLite to make a stand-in database (README, "Connections").
CREATE TABLE DUAL (DUMMY VARCHAR2(1));
INSERT INTO DUAL VALUES ('X');
CREATE TABLE V$VERSION (BANNER VARCHAR2(80));
CREATE TABLE V$CONTAINERS (CON_ID NUMBER, NAME VARCHAR2(128));
CREATE TABLE SESSION_ROLES (ROLE VARCHAR2(128));
CREATE TABLE ALL_USERS (USERNAME VARCHAR2(128));
CREATE TABLE ALL_OBJECTS (OWNER VARCHAR2(128), OBJECT_NAME VARCHAR2(128), OBJECT_TYPE VARCHAR2(23), STATUS VARCHAR2(7));
CREATE TABLE ALL_COLL_TYPES (OWNER VARCHAR2(128), TYPE_NAME VARCHAR2(128), COLL_TYPE VARCHAR2(128));
-- What a DBA reads (SESSION_ROLES holds DBA): the same objects.
CREATE VIEW DBA_OBJECTS AS SELECT * FROM ALL_OBJECTS;
CREATE VIEW DBA_COLL_TYPES AS SELECT * FROM ALL_COLL_TYPES;

-- Stand-in: the DB queue table of 006_PDFTOCCore (SQL Server's tblPDFTocQueue) on PostgreSQL, read by PgQueueStore.
-- Rows are added by whoever wants a folder processed: insert into tblPDFTocQueue (LibraryPath) values ('/path/to/folder');
create table if not exists tblPDFTocQueue (
  ID           serial primary key,
  LibraryPath  varchar(256) null,
  Status       int null,
  ProcessID    varchar(64) null,
  ProcessHost  varchar(128) null,
  CreateDt     timestamp not null default localtimestamp,
  ModifyDt     timestamp null,
  ErrorMessage text null
);

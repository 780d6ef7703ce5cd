-- The tables UpdateTask reads, for PostgreSQL: the software kinds, the modules of each kind, and each
-- module's contents, stored in numbered parts.
CREATE TABLE SOFTWARE (
    ISN_SOFTWARE integer PRIMARY KEY,
    STAMP_BASE   varchar(64) NOT NULL
);
CREATE TABLE SW_LIST (
    ISN_SW_LIST integer PRIMARY KEY,
    SW_FILENAME varchar(255) NOT NULL
);
CREATE TABLE SW_USE (
    ISN_SOFTWARE integer NOT NULL REFERENCES SOFTWARE,
    ISN_SW_LIST  integer NOT NULL REFERENCES SW_LIST
);
CREATE TABLE SW_MODULES (
    ISN_SW_LIST   integer NOT NULL REFERENCES SW_LIST,
    PART_NUMBER   integer NOT NULL,
    PART_CONTENTS bytea NOT NULL,
    PRIMARY KEY (ISN_SW_LIST, PART_NUMBER)
);

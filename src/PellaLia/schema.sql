-- PellaLia schema for MariaDB: the tables as NNDbContext maps them, and the seed the site needs.
-- Load into an empty database: mariadb pellalia < schema.sql

CREATE TABLE web_infomation (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    motto_title LONGTEXT NULL,
    motto_description LONGTEXT NULL,
    about_us_title LONGTEXT NULL,
    map_lat DOUBLE NOT NULL DEFAULT 0,
    map_lng DOUBLE NOT NULL DEFAULT 0,
    Address LONGTEXT NULL,
    meta_title LONGTEXT NULL,
    meta_keyword LONGTEXT NULL,
    meta_description LONGTEXT NULL
);

CREATE TABLE motto_detail (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Description LONGTEXT NOT NULL,
    Actived TINYINT(1) NOT NULL,
    Sort INT NOT NULL
);

CREATE TABLE `user` (
    id INT AUTO_INCREMENT PRIMARY KEY,
    full_name LONGTEXT NOT NULL,
    Email VARCHAR(255) NOT NULL,
    Password LONGTEXT NOT NULL,
    created_date DATETIME(6) NOT NULL,
    Actived TINYINT(1) NOT NULL
);

CREATE TABLE about_us_detail (
    id INT AUTO_INCREMENT PRIMARY KEY,
    description LONGTEXT NOT NULL,
    Actived TINYINT(1) NOT NULL,
    Sort INT NOT NULL
);

CREATE TABLE contact (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Email LONGTEXT NOT NULL,
    full_name LONGTEXT NOT NULL,
    Mobile LONGTEXT NOT NULL,
    Company LONGTEXT NULL,
    Message LONGTEXT NOT NULL,
    created_date DATETIME(6) NOT NULL,
    Actived TINYINT(1) NOT NULL
);

CREATE TABLE commitment (
    id INT AUTO_INCREMENT PRIMARY KEY,
    description LONGTEXT NOT NULL,
    Line1 LONGTEXT NULL,
    Line2 LONGTEXT NULL,
    Line3 LONGTEXT NULL,
    hightlight_line INT NULL,
    created_date DATETIME(6) NOT NULL,
    Image LONGTEXT NULL,
    Sort INT NOT NULL,
    Actived TINYINT(1) NOT NULL
);

CREATE TABLE service_category (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Name LONGTEXT NOT NULL,
    parent_id INT NULL,
    Sort INT NOT NULL,
    Actived TINYINT(1) NOT NULL,
    created_date DATETIME(6) NOT NULL,
    FOREIGN KEY (parent_id) REFERENCES service_category (Id)
);

CREATE TABLE service (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Title LONGTEXT NOT NULL,
    meta_keyword LONGTEXT NULL,
    meta_description LONGTEXT NULL,
    category_id INT NULL,
    Description LONGTEXT NULL,
    image_url LONGTEXT NULL,
    created_date DATETIME(6) NOT NULL,
    Sort INT NOT NULL,
    Actived TINYINT(1) NOT NULL,
    Avatar LONGTEXT NULL,
    Images LONGTEXT NULL,
    popup_title LONGTEXT NULL,
    popup_description LONGTEXT NULL,
    Location LONGTEXT NULL,
    Client LONGTEXT NULL,
    Date LONGTEXT NULL,
    FOREIGN KEY (category_id) REFERENCES service_category (Id)
);

-- The single site row that SingleAsync expects.
INSERT INTO web_infomation (motto_title, motto_description, about_us_title, Address, meta_title)
VALUES ('We [can] make *(i)*t real', 'Design and build, from the first sketch to the last detail.', '<p>About PellaLia</p>', 'Ho Chi Minh City, Viet Nam', 'PellaLia');

-- The first administrator: admin@pellalia.com, password Admin@123 (a BCrypt hash).
INSERT INTO `user` (full_name, Email, Password, created_date, Actived)
VALUES ('Administrator', 'admin@pellalia.com', '$2a$11$C19D3pA/UUYKxsfIfJpftOccT3fN1qXmjeHive9xFvQotyYwk.ELC', NOW(6), 1);

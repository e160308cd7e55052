-- Tables of both ShowHotel pages (only the columns that the code names) and page A's procedure
-- Hot_DeleteHotel, in T-SQL; GO separates the batches.

-- Page A
CREATE TABLE Hot_OwnerRegnDetails (UserName varchar(50), FirstName varchar(50), MiddleName varchar(50), LastName varchar(50), Country varchar(50), State varchar(50), District varchar(50), Address varchar(200), ContactNo varchar(20), Email varchar(100))
GO
CREATE TABLE Hot_HotelAlbum (HotelID varchar(50), ImageUrl varchar(200), ImageUrl2 varchar(200))
GO
CREATE TABLE Hot_HotelRoomAlbum (HotelID varchar(50), ImageUrl varchar(200), ImageUrl2 varchar(200))
GO
CREATE TABLE Hot_HotelDetails (HotelID varchar(50), ImageURL varchar(200), ImageURL2 varchar(200))
GO
CREATE TABLE Hot_HotelRegulation (HotelID varchar(50), Rules varchar(200))
GO

-- Page B
CREATE TABLE Hotel_Master (Hotel_Id varchar(50))
GO
CREATE TABLE Star (Hotel_ID varchar(50))
GO
CREATE TABLE SecurityDeposite (Hotel_ID varchar(50))
GO
CREATE TABLE checklist (Hotel_ID varchar(50))
GO
CREATE TABLE ContractStartDate (Hotel_ID varchar(50))
GO
CREATE TABLE ContractEndDate (Hotel_ID varchar(50))
GO
CREATE TABLE Hotel_Address (Hotel_ID varchar(50))
GO
CREATE TABLE Country (Hotel_ID varchar(50))
GO
CREATE TABLE District (Hotel_ID varchar(50))
GO
CREATE TABLE Email (Hotel_ID varchar(50))
GO
CREATE TABLE Mname (Hotel_ID varchar(50))
GO
CREATE TABLE State (Hotel_ID varchar(50))
GO
CREATE TABLE Owner_Master (Hotel_ID varchar(50), FirstName varchar(50), MiddleName varchar(50), LastName varchar(50), Address varchar(200), Country varchar(50), State varchar(50), Email varchar(100), District varchar(50), ContactNo varchar(20))
GO

CREATE PROCEDURE Hot_DeleteHotel @HotelID varchar(50) AS
DELETE FROM Hot_HotelAlbum WHERE HotelID = @HotelID;
DELETE FROM Hot_HotelRoomAlbum WHERE HotelID = @HotelID;
DELETE FROM Hot_HotelDetails WHERE HotelID = @HotelID;
DELETE FROM Hot_HotelRegulation WHERE HotelID = @HotelID;
GO

CREATE TABLE Orders (OrderID int PRIMARY KEY, CustomerID nchar(5), Freight money);
INSERT INTO Orders VALUES (10248, 'VINET', 32.38), (10249, 'TOMSP', 11.61), (10250, 'HANAR', 65.83),
  (10253, 'HANAR', 58.17), (10274, 'VINET', 6.01);

DROP DATABASE IF EXISTS EvaluadorPrueba;
CREATE DATABASE EvaluadorPrueba;
CREATE TABLE EvaluadorPrueba.DataBaseConfig (Id INT PRIMARY KEY, Version NVARCHAR(20), Module NVARCHAR(50));
INSERT INTO EvaluadorPrueba.DataBaseConfig VALUES (1, '4.1', 'Evaluador');

DROP DATABASE IF EXISTS ProyectoPrueba;
CREATE DATABASE ProyectoPrueba;
CREATE TABLE ProyectoPrueba.DataBaseConfig (Id INT PRIMARY KEY, Version NVARCHAR(20), Module NVARCHAR(50));
CREATE TABLE ProyectoPrueba.Cliente (ClienteId INT PRIMARY KEY, Nombre NVARCHAR(100));
CREATE TABLE ProyectoPrueba.HojaDePresupuesto (HojaDePresupuestoId INT PRIMARY KEY, ImporteTotal DECIMAL(18, 2));
CREATE TABLE ProyectoPrueba.ProyectoPropuesta (ProyectoPropuestaId INT PRIMARY KEY, Nombre NVARCHAR(100), Descripcion NVARCHAR(200),
  FechaCreacion DATETIME, ProjectTypeId NVARCHAR(50), ProtectionString NVARCHAR(100), ClienteId INT, Autor NVARCHAR(100),
  HojaDePresupuestoId INT, InfoAdic NVARCHAR(200), Version NVARCHAR(20), Estado INT);
INSERT INTO ProyectoPrueba.DataBaseConfig VALUES (1, '2.3', 'Proyectos');
INSERT INTO ProyectoPrueba.Cliente VALUES (5, 'Constructora Norte');
INSERT INTO ProyectoPrueba.HojaDePresupuesto VALUES (9, 1234567.89);
INSERT INTO ProyectoPrueba.ProyectoPropuesta VALUES (42, 'Escuela', 'Escuela primaria', '2021-03-15 10:30:00', 'proyectoPropuesta',
  'clave-42', 5, 'Ana', 9, NULL, '2.3', 1);

DROP DATABASE IF EXISTS ProyectoVacio;
CREATE DATABASE ProyectoVacio;
CREATE TABLE ProyectoVacio.DataBaseConfig LIKE ProyectoPrueba.DataBaseConfig;
CREATE TABLE ProyectoVacio.ProyectoPropuesta LIKE ProyectoPrueba.ProyectoPropuesta;
CREATE TABLE ProyectoVacio.Cliente LIKE ProyectoPrueba.Cliente;
INSERT INTO ProyectoVacio.DataBaseConfig VALUES (1, '2.3', 'Proyectos');

DROP DATABASE IF EXISTS OtraAplicacion;
CREATE DATABASE OtraAplicacion;
CREATE TABLE OtraAplicacion.Pedidos (PedidoId INT PRIMARY KEY, Total DECIMAL(10, 2));

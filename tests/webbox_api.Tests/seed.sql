-- Rows the tests need, laid anew before each run.
DELETE FROM operarios; DELETE FROM usuarios; DELETE FROM sesiones; DELETE FROM sesionempaque;
DELETE FROM pedidos; DELETE FROM pedidosd; DELETE FROM itemsid; DELETE FROM fotosdespacho;
DELETE FROM parametros; DELETE FROM presentaciones; DELETE FROM presentacioneshasproductos;
DELETE FROM productos; DELETE FROM vendedores; DELETE FROM clientes; DELETE FROM viajes; DELETE FROM viajesd;

INSERT INTO operarios (codigo, nombre) VALUES (1, 'Ana'), (2, 'Beto');
INSERT INTO usuarios (codigo, nombre, clave, rut, dv, referencia, vendedor, chofer) VALUES ('u1', 'Uno', 'pw', 12345678, 'K', 7, 3, 9);
INSERT INTO parametros (iva, tramo1, email, puerto, bandainfo, pesotope) VALUES (0.19, 1000, 'caja@tienda.cl', 587, 'Despacho gratis', 2.5);

INSERT INTO vendedores (referencia, nombre, comision1) VALUES (3, 'Vera', 1.50), (4, 'Vito', 2.25);
INSERT INTO clientes (telefono, nombre, comuna, referencia) VALUES ('555-1', 'Carla', 'Maipu', 41), ('555-2', 'Dario', 'Nunoa', 42);
INSERT INTO pedidos (registro, operario, estado, ok, empaqrestaurant, vendedor, telefono, cliente) VALUES
  (100, 1, 0, 1, 0, 3, '555-1', 'Carla'), (101, 1, 0, 1, 0, 4, '555-2', 'Dario'), (102, 2, 0, 1, 0, 3, '555-1', 'Carla'),
  (103, 1, 1, 1, 0, 3, '555-1', 'Carla'), (104, 1, 0, 1, 1, 3, '555-1', 'Carla'), (110, 1, 1, 1, 0, 3, '555-1', 'Carla'),
  (120, 1, 1, 1, 0, 3, '555-1', 'Carla'), (200, 2, 2, 1, 0, 4, '555-2', 'Dario'), (201, 2, 2, 1, 0, 3, '555-1', 'Carla');

INSERT INTO presentaciones (codigo, nombre) VALUES (1, 'Entero'), (2, 'Filete');
INSERT INTO productos (codigo, nombre, precio) VALUES (10, 'Salmon', 9000), (11, 'Merluza', 4000);
INSERT INTO presentacioneshasproductos (presentacionescodigo, productoscodigo, rendimiento) VALUES (1, 10, 0.9), (2, 10, 0.6), (1, 11, 0.8);
INSERT INTO pedidosd (registro, codigo, detalle, cantidad, presentacioncodigo) VALUES (100, 10, 'Salmon entero', 2, 1), (100, 11, 'Merluza filete', 1.5, 2), (130, 10, 'Salmon', 1, 1);

INSERT INTO viajes (nroviaje, patente, chofer, rutchofer, prioridad) VALUES
  (300, 'AB1234', 'Pedro', 77, 1), (301, 'AB1234', 'Pedro', 77, 0), (302, 'CD5678', 'Luis', 78, 1);
INSERT INTO viajesd (nroviaje, pedido, cajas, traspasochofer) VALUES
  (300, 200, 2, 0), (300, 201, 1, 0), (301, 120, 1, 0), (303, 210, 1, 1), (303, 211, 1, 0), (305, 213, 1, 1), (304, 220, 1, 0), (304, 230, 1, 0);
INSERT INTO itemsid (codigo, tipoitem, pedidosregistro) VALUES ('I1', 'caja', 200), ('I2', 'bolsa', 200);

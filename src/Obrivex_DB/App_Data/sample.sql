-- A small sample for a new user: one company, one file with its general data and its clinical history.
INSERT INTO "Empresa" ("Nombre") VALUES ('Constructora del Caribe');
INSERT INTO "Formulario_S_O" ("Id_Empresa") VALUES (1);
INSERT INTO "Info_general" ("Id_Formulario_S_O", "Fecha", "Departamento", "Posicion", "Tipo_de_evaluacion", "Nombre", "Apellido", "Sexo", "Cedula", "Fecha_de_nacimiento", "Edad", "Id_Empleado")
VALUES (1, '2026-11-02', 'Operaciones', 'Operador de grua', 'Pre-empleo', 'Juan', 'Perez', 'M', '001-1234567-8', '1990-05-14', 36, 'E-1024');
INSERT INTO "Historia_Clinica" ("Id_Formulario_S_O", "Estado_civil", "Nivel_educacional", "No_de_Hijos", "Ciudad", "Celular",
    "H_empresa", "H_Posicion", "H_Dede_Hasta", "Ex_Fisicos", "Ex_Hergonomico", "Hipertencion", "Gastritis",
    "Hepatitis_A", "Fecha_Dosis_inm_HepaA", "Tetanos", "Fecha_Dosis_Imn_Tetanos", "Alcohol", "frecuencia",
    "Tension_arterial", "Tension_arterial2", "Pulso", "Respiracion", "Peso_Lbs", "Peso_Kgs", "Talla_Pulg", "Talla_Cms",
    "IMC", "IMC_Resul", "Riesgo_Cardiovascular", "Lateralidad_Dominante", "Piel", "Ojos", "Comentarios", "Firma")
VALUES (1, 'Casado(a)', 'Bachiller', 2, 'Santo Domingo', '809-555-0101',
    'Puerto Haina', 'Operador', '2015 - 2022', true, true, true, false,
    'SI', '2024-03-15', 'NO', NULL, 'Cerveza', 'Semanal',
    120, 80, 72, 16, 180, 81.65, 70, 177.8,
    25.83, 'Sobre Peso', 'Moderado', 'Zurdo', true, true, 'Apto para el puesto',
    '\xffd8ffe000104a46494600010100000100010000ffdb004300140e0f120f0d14121012171514181e32211e1c1c1e3d2c2e243249404c4b47404645505a736250556d5645466488656d777b8182814e608d978c7d96737e817cffc0000b080028007801011100ffc4001a000101000301010000000000000000000000050203040106ffc400341000010401010505030d000000000000000100020304051112213151f00613324171236181142233344252536264729192d1ffda0008010100003f00fb34444444444444444444450af5fb590bafc6e2241198feb1674d447f94733d7a0764f1c46d4aeb12cfc7bf74c76f5e7c9605996c29da8defca521c58ff00a660e60fdaeb82a78ecad3c9c7b75660e23c4c3b9cdf50b7dab5052aee9ecc8d8e368d4b8f5bd44afda73b4d96f5296ad398fb0b077823cb6b96bd7357e39192c6d923735ec70d5ae69d410b2445ae69a3af0be599e191b06ae738ee0145665729923b588a51b2bebba7b6480ff468dff1591b7da0abbe7a156db3f4d21691fdb8af076aa8c7bae456a9bfeecd091afa68b0932b772e3b8c3579628ddb9d7266ecb5a39b4799ebdeaae371f0e32a36bc00e9c5ce3c5eef32575a29b7f0342fcbdf49118e7fc588ec3b5e7bb8fc56883b3346399b2d874f75edf0fca64db03e1c3f955a48d92c6e8e4635ec70d0b5c35047a286fc55cc4c8e9f06fdb849d5f4a577cd3fb0f91ebdcbbb199aad9126301d05a678ebca347b7fd545141b50cb9acc1af2b1cdc75320bc10477d27103de075c55d00340000006e002f5111111111715dc554bd2c52cf17b589c1cd91a765c34f2d4792ed4444444444444445ffd9');

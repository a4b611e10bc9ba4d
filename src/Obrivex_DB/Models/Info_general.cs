using System;

namespace WebParaSelritro.Models
{
    // The patient's general data of one file.
    public partial class Info_general
    {
        public int Id_Info_general { get; set; }
        /// <summary>
        /// This is a foreign key to Formulario_S_O by value only; OnModelCreating configures no
        /// relationship for it.
        /// </summary>
        public int Id_Formulario_S_O { get; set; }
        public DateTime? Fecha { get; set; }
        public string Departamento { get; set; }
        public string Posicion { get; set; }
        public string Tipo_de_evaluacion { get; set; }
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string Sexo { get; set; }
        public string Cedula { get; set; }
        public DateTime? Fecha_de_nacimiento { get; set; }
        /// <summary>
        /// Stored as given; nothing here computes it from Fecha_de_nacimiento.
        /// </summary>
        public int? Edad { get; set; }
        public string Id_Empleado { get; set; }
    }
}

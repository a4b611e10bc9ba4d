namespace WebParaSelritro.Models
{
    public partial class Empresa
    {
        /// <summary>
        /// The key is set in OnModelCreating. The tests insert only Nombre, so the database
        /// generates it.
        /// </summary>
        public int Id_Empresa { get; set; }
        public string Nombre { get; set; }
    }
}

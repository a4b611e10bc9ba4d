using Microsoft.EntityFrameworkCore.Infrastructure;

namespace WebParaSelritro.Models
{
    // One occupational-health file; its company loads when it is first read.
    public partial class Formulario_S_O
    {
        private readonly ILazyLoader LazyLoader;
        private Empresa empresa;

        public Formulario_S_O()
        {
        }

        /// <summary>
        /// EF Core supplies the lazy loader through this private constructor when it materializes
        /// rows.
        /// </summary>
        private Formulario_S_O(ILazyLoader lazyLoader)
        {
            LazyLoader = lazyLoader;
        }

        public int Id_Formulario_S_O { get; set; }
        public int Id_Empresa { get; set; }

        public Empresa Empresa
        {
            // Loads the company on first read when EF supplied a loader.
            get { return LazyLoader.Load(this, ref empresa); }
            set { empresa = value; }
        }
    }
}

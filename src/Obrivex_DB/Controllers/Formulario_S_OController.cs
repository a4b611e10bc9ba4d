using System.Linq;
using System.Net;
using System.Web.Mvc;
using WebParaSelritro.Models;

namespace WebParaSelritro.Controllers
{
    public class Formulario_S_OController : Controller
    {
        private obrivex_form_s_oEntities db = new obrivex_form_s_oEntities();

        // GET: Formulario_S_O/Details/5
        public ActionResult Details(int? id)
        {
            // A missing id answers 400 and an unknown id answers 404; the tests check both.
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Formulario_S_O formulario_S_O = db.Formulario_S_O.Find(id);
            if (formulario_S_O == null)
            {
                return HttpNotFound();
            }
            // This is the file's history id, or null when it has none. The (int?) cast makes
            // FirstOrDefault give null, not 0.
            ViewBag.Id_Historia_Clinica = db.Historia_Clinica.Where(h => h.Id_Formulario_S_O == id).Select(h => (int?)h.Id_Historia_Clinica).FirstOrDefault();
            return View(formulario_S_O);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

using System.IO;
using System.Net;
using System.Web.Mvc;
using Microsoft.EntityFrameworkCore;
using WebParaSelritro.Models;

namespace WebParaSelritro.Controllers
{
    public class Historia_ClinicaController : Controller
    {
        private obrivex_form_s_oEntities db = new obrivex_form_s_oEntities();

        // GET: Historia_Clinica/Edit/5
        public ActionResult Edit(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Historia_Clinica historia_Clinica = db.Historia_Clinica.Find(id);
            if (historia_Clinica == null)
            {
                return HttpNotFound();
            }
            return View(historia_Clinica);
        }

        // POST: Historia_Clinica/Edit/5
        // A file posted in Archivo replaces the signature; without one, the form's hidden Firma keeps it.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(Historia_Clinica historia_Clinica)
        {
            if (ModelState.IsValid)
            {
                // An empty file input binds no file, so the Firma posted back from the form's
                // hidden field stays.
                if (historia_Clinica.Archivo != null)
                {
                    using (var firma = new MemoryStream())
                    {
                        historia_Clinica.Archivo.InputStream.CopyTo(firma);
                        historia_Clinica.Firma = firma.ToArray();
                    }
                }
                // Every mapped column is marked modified, so a column left out of the post is
                // written as whatever the binder left in it.
                db.Entry(historia_Clinica).State = EntityState.Modified;
                db.SaveChanges();
                // Goes back to the owning file, taken from the posted Id_Formulario_S_O.
                return RedirectToAction("Details", "Formulario_S_O", new { id = historia_Clinica.Id_Formulario_S_O });
            }
            // Input that fails binding, such as a non-numeric Pulso, shows the form again with the
            // typed values and saves nothing.
            return View(historia_Clinica);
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

/*
 * Lists the Web API's described actions for the help index, and shows one action with the
 * configured samples when its friendly id matches apiId, compared without regard to case.
 */
using System;
using System.Linq;
using System.Web.Http;
using System.Web.Mvc;

namespace webbox_api.Areas.HelpPage.Controllers
{
    /// <summary>
    /// The pages that list the Web API and show each of its actions.
    /// </summary>
    public class HelpController : Controller
    {
        public ActionResult Index()
        {
            return View(GlobalConfiguration.Configuration.Services.GetApiExplorer().ApiDescriptions);
        }

        public ActionResult Api(string apiId)
        {
            var apiModel = GlobalConfiguration.Configuration.Services.GetApiExplorer().ApiDescriptions
                .FirstOrDefault(api => string.Equals(api.GetFriendlyId(), apiId, StringComparison.OrdinalIgnoreCase));
            // An id that matches no description, such as "none" in the tests, gives 404 rather
            // than an empty page.
            if (apiModel == null)
            {
                return HttpNotFound();
            }
            ViewBag.Samples = GlobalConfiguration.Configuration.GetSamples();
            return View(apiModel);
        }
    }
}

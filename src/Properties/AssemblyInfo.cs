using System.Web.UI;

// The resources that ImageLoadingManager names, served through WebResource.axd and ScriptResource.axd.
[assembly: WebResource("Quasatec.OrderedImageLoading.Controls.Resources.ajax_progress16.gif", "image/gif")]
[assembly: WebResource("Quasatec.OrderedImageLoading.Controls.Resources.jquery-1.3.2.js", "text/javascript")]
[assembly: WebResource("Quasatec.OrderedImageLoading.Controls.ImageLoadingManager.js", "text/javascript")]

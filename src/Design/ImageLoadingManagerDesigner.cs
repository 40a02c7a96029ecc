/*
 * Gives the visual designer a placeholder box for the manager instead of rendering the control
 * itself.
 */
using System.Web.UI.Design;

namespace Quasatec.OrderedImageLoading.Controls.Design
{
    public class ImageLoadingManagerDesigner : ControlDesigner
    {
        public override string GetDesignTimeHtml()
        {
            return this.CreatePlaceHolderDesignTimeHtml();
        }
    }
}

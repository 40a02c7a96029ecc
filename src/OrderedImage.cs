using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quasatec.OrderedImageLoading.Controls
{
    /// <summary>
    /// Just an asp.net image, but it loads up in the right place, as determined by the ImageLoadingManager.
    /// </summary>
    [DefaultProperty( "LoadingOrder" )]
    [ToolboxData( "<{0}:OrderedImage runat=server></{0}:OrderedImage>" )]
    public class OrderedImage : Image
    {
        /// <summary>
        /// Registration happens at Init, so the ImageLoadingManager's own OnInit must already have
        /// run, or GetCurrent throws.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            ImageLoadingManager iLoadingManager = ImageLoadingManager.GetCurrent(this.Page);
            // The URL, order and size are copied now, so changes made to this image after Init are
            // not sent to the browser script.
            iLoadingManager.RegisterOrderedImage(this);
        }

        /// <summary>
        /// Specifies where in the loading order this image will be loaded.  Lower numbers are loaded before higher numbers.
        /// </summary>
        [ Bindable( true )]
        [ Browsable( true )]
        [ Category( "Behavior" )]
        [ DefaultValue( 0 )]
        [ Localizable( false )]
        public int LoadingOrder { get; set; }
    }
}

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
        /// The manager is looked up at Init, so the ImageLoadingManager's own OnInit must already have
        /// run, or GetCurrent throws.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            ImageLoadingManager iLoadingManager = ImageLoadingManager.GetCurrent(this.Page);
            // The URL, order and size are copied after data binding, once the page's state is saved,
            // so the icon stays out of view state; a hidden or removed image has no PreRender.
            PreRender += delegate { Page.SaveStateComplete += delegate { iLoadingManager.RegisterOrderedImage(this); }; };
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

/*
 * Collects the settings of ordered images on a page and hands them to browser script so they can
 * be loaded in a set order. At Init the manager stores itself in Page.Items, which limits a page
 * to one manager and lets images find it through GetCurrent. Each image passes its URL, order and
 * size to RegisterOrderedImage and is switched to a small progress icon. At PreRender the manager
 * enrolls with the ScriptManager, and at Render it asks for descriptors, which turn the collected
 * list, sorted by order, into JSON for the client component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web.UI;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;

namespace Quasatec.OrderedImageLoading.Controls
{
    /// <summary>
    /// Serialized to JSON for the client, where each DataMember property becomes a field of the
    /// object.
    /// </summary>
    [DataContract]
    public struct OrderedImageInfo
    {
        [DataMember]
        public int LoadingOrder { get; set; }
        [DataMember]
        public string ClientID { get; set; }
        [DataMember]
        public string ImageUrl { get; set; }
        [DataMember]
        public Unit Width { get; set; }
        [DataMember]
        public Unit Height { get; set; }
    }

    /// <summary>
    ///     A server control used to maintain state for loading images in a given order.
    /// </summary>
    [NonVisualControl( )]
    [DefaultProperty( "DefaultImageWidth" )]
    [ToolboxData( "<{0}:ImageLoadingManager runat=server></{0}:ImageLoadingManager>" )]
    [Designer(typeof(Quasatec.OrderedImageLoading.Controls.Design.ImageLoadingManagerDesigner))]
    public class ImageLoadingManager : Control, IScriptControl
    {

        public ImageLoadingManager()
            : base()
        {
            imagesToManage = new List<OrderedImageInfo>();
        }

        /// <summary>
        /// Filled by RegisterOrderedImage and read only when descriptors are built; entries stay in
        /// registration order until they are sorted there.
        /// </summary>
        private List<OrderedImageInfo> imagesToManage;


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            Page page = this.Page;

            if (page != null)
            {
                // The entry is keyed by the type itself, so a second manager on the same page
                // fails here; GetCurrent reads the same entry.
                if (page.Items.Contains(typeof(ImageLoadingManager)))
                {
                    throw new InvalidOperationException("Only one instance of a ImageLoadingManger can be added to the page.");
                }

                page.Items.Add(typeof(ImageLoadingManager), this);
            }
        }


        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Registering during PreRender lets the ScriptManager include the files from
            // GetScriptReferences; the control cannot work without one, so it throws instead.
            ScriptManager scriptManager = ScriptManager.GetCurrent(Page);

            if (scriptManager != null)
            {
                scriptManager.RegisterScriptControl(this);
            }
            else
            {
                throw new InvalidOperationException("A ScriptManager must be present in the page.");
            }
        }


        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);

            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);

            if (scriptManager != null)
            {
                // Descriptors are requested here, after the images have registered at
                // SaveStateComplete, so the list is complete when it is serialized.
                scriptManager.RegisterScriptDescriptors(this);
            }
        }

        public static ImageLoadingManager GetCurrent(Page aPage)
        {
            if (aPage == null) { throw new ArgumentNullException("aPage"); }

            // The as cast yields null both when no manager is stored and when the entry holds
            // another type, and both cases throw below.
            var result = aPage.Items[typeof(ImageLoadingManager)] as ImageLoadingManager;
            if (result == null)
            {
                throw new InvalidOperationException("Could not find a ImageLoadingManager control on the page.");
            }
            else return result;
        }

        public void RegisterOrderedImage(OrderedImage image)
        {
            // The real URL is resolved against the image's folder before it is switched to the
            // progress icon, so the browser script can load it later.
            OrderedImageInfo oii =
                new OrderedImageInfo()
                {
                    ClientID = image.ClientID, ImageUrl = image.ResolveClientUrl(image.ImageUrl), 
                    LoadingOrder = image.LoadingOrder,
                    Width = image.Width, Height = image.Height
                };

            this.imagesToManage.Add(oii);

            // Save the original image information for the javascript manager to fill in later.

            image.ImageUrl = Page.ClientScript.GetWebResourceUrl(this.GetType(),
                Assembly.GetExecutingAssembly().GetName().Name + ".Resources.ajax_progress16.gif");

            // Only sizes that were set are shrunk to the 16-pixel icon; an image with no width
            // keeps none, and the real sizes stay in the saved info.
            if (!image.Width.IsEmpty)
            {
                image.Width = Unit.Pixel(16);
            }

            if (!image.Height.IsEmpty)
            {
                image.Height = Unit.Pixel(16);
            }
        }

        private string GetListOfImagesAsJSONString()
        {
            DataContractJsonSerializer dcjs = 
                new DataContractJsonSerializer( typeof(IEnumerable<OrderedImageInfo>) );

            MemoryStream stream = new MemoryStream();
            // OrderBy is stable, so images with equal LoadingOrder keep registration order: orders
            // 2, 0, 2 give 0, then the first 2, then the second 2.
            dcjs.WriteObject( stream, imagesToManage.OrderBy( oii => oii.LoadingOrder ) );

            var reader = new StreamReader( stream );
            // WriteObject leaves the position at the end of the stream; without rewinding,
            // ReadToEnd would return an empty string.
            stream.Seek(0,SeekOrigin.Begin);
            return reader.ReadToEnd();
        }

        #region Implementation of IScriptControl

        public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
        {
            ScriptComponentDescriptor scd = 
                new ScriptComponentDescriptor( "Quasatec.OrderedImageLoading.Controls.ImageLoadingManager" );

            // AddScriptProperty emits the value as script, so the JSON text arrives as an array
            // literal rather than as a quoted string.
            scd.AddScriptProperty("listOfImages", GetListOfImagesAsJSONString());

            yield return scd;
        }

        public IEnumerable<ScriptReference> GetScriptReferences()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            // jQuery is listed before the manager script so that it loads first; both are embedded
            // resources of this assembly.
            yield return new ScriptReference(assemblyName + ".Resources.jquery-1.3.2.js", assemblyName);

            yield return new ScriptReference(assemblyName + ".ImageLoadingManager.js", assemblyName);
        }

        #endregion
    }
}

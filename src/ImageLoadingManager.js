/// <reference name="MicrosoftAjax.js"/>

Type.registerNamespace("Quasatec.OrderedImageLoading.Controls");

/// <summary>
///     The browser half of the ImageLoadingManager: loads the OrderedImages one at a time, in the
///     order of listOfImages, giving each its real URL and size back.
/// </summary>
Quasatec.OrderedImageLoading.Controls.ImageLoadingManager = function() {
    Quasatec.OrderedImageLoading.Controls.ImageLoadingManager.initializeBase(this);
    this._listOfImages = null;
}

// CSS units by System.Web.UI.WebControls.UnitType; 0 is an empty Unit.
Quasatec.OrderedImageLoading.Controls.ImageLoadingManager._units =
    [null, "px", "pt", "pc", "in", "mm", "cm", "%", "em", "ex"];

Quasatec.OrderedImageLoading.Controls.ImageLoadingManager.prototype = {
    initialize: function() {
        Quasatec.OrderedImageLoading.Controls.ImageLoadingManager.callBaseMethod(this, "initialize");
        this._loadImage(0);
    },

    get_listOfImages: function() {
        return this._listOfImages;
    },

    set_listOfImages: function(value) {
        this._listOfImages = value;
    },

    _loadImage: function(index) {
        if (!this._listOfImages || index >= this._listOfImages.length) {
            return;
        }

        var info = this._listOfImages[index];
        var image = $("#" + info.ClientID);
        var loadNext = Function.createDelegate(this, function() { this._loadImage(index + 1); });

        // The next image starts only when this one has loaded, or failed to.
        image.one("load error", loadNext);
        image.css({ width: this._toCss(info.Width), height: this._toCss(info.Height) });
        image.attr("src", info.ImageUrl);
    },

    _toCss: function(unit) {
        // An empty Unit was not shrunk to the progress icon, so it is left as it is.
        var suffix = Quasatec.OrderedImageLoading.Controls.ImageLoadingManager._units[unit.type];
        return suffix ? unit.value + suffix : "";
    }
}

Quasatec.OrderedImageLoading.Controls.ImageLoadingManager.registerClass(
    "Quasatec.OrderedImageLoading.Controls.ImageLoadingManager", Sys.Component);

if (typeof(Sys) !== "undefined") Sys.Application.notifyScriptLoaded();

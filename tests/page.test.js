// Runs against the host that `bash host.sh test` starts; BASE_URL points at it.
const test = require('node:test');
const assert = require('node:assert');

async function get(path) {
    const response = await fetch(process.env.BASE_URL + path.replace(/&amp;/g, '&'));
    return { status: response.status, type: response.headers.get('content-type'), text: await response.text() };
}

// The listOfImages that the page's $create hands the client component.
const listOfImages = text => JSON.parse(text.match(/\$create\(Quasatec\.OrderedImageLoading\.Controls\.ImageLoadingManager, (\{.*\}), null, null\)/)[1]).listOfImages;

test('the example page renders the progress icons and the images ordered by LoadingOrder', async () => {
    const page = await get('/Default.aspx');
    const images = [...page.text.matchAll(/<img id="(\w+)" src="\/WebResource\.axd\?[^"]+"(?: style="([^"]*)")?/g)];
    assert.deepStrictEqual(images.map(m => [m[1], m[2]]), [
        ['RedImage', 'height:16px;width:16px;'],
        ['BlueImage', 'width:16px;'],
        ['GreenImage', undefined],
        ['YellowImage', 'height:16px;width:16px;'],
    ]);
    const size = unit => unit.type === 0 ? '' : unit.value + 'px';
    assert.deepStrictEqual(listOfImages(page.text).map(i => [i.LoadingOrder, i.ClientID, i.ImageUrl, size(i.Width), size(i.Height)]), [
        [1, 'YellowImage', 'images/yellow.gif', '50px', '50px'],
        [2, 'RedImage', 'images/red.gif', '120px', '80px'],
        [3, 'GreenImage', 'images/green.gif', '', ''],
        [4, 'BlueImage', 'images/blue.gif', '90px', ''],
    ]);
    // Bound in a user control of another folder; the hidden image is left out.
    const bound = await get('/tests/BoundImages.aspx');
    assert.match(bound.text, /<img id="ctl03_Image" src="\/tests\/WebResource/);
    assert.deepStrictEqual(listOfImages(bound.text).map(i => [i.LoadingOrder, i.ClientID, i.ImageUrl]),
        [[2, 'ctl03_Image', 'Controls/bound.gif']]);
});

test('WebResource.axd serves the icon and ScriptResource.axd jQuery, then the manager script', async () => {
    const page = await get('/Default.aspx');
    const icon = await get(page.text.match(/<img id="RedImage" src="([^"]+)"/)[1]);
    assert.deepStrictEqual([icon.status, icon.type], [200, 'image/gif']);
    const scripts = [];
    for (const [, src] of page.text.matchAll(/<script src="(\/ScriptResource\.axd[^"]+)"/g)) {
        scripts.push((await get(src)).text);
    }
    const jQuery = scripts.findIndex(s => s.includes('jQuery JavaScript Library'));
    const manager = scripts.findIndex(s => s.includes('Quasatec.OrderedImageLoading.Controls.ImageLoadingManager.prototype'));
    assert.ok(jQuery >= 0 && manager > jQuery, 'jQuery, then the manager script, are not served');
});

test('a misplaced control shows the code\'s own error on the page', async () => {
    const cases = {
        '/tests/NoScriptManager.aspx': 'A ScriptManager must be present in the page.',
        '/tests/NoImageLoadingManager.aspx': 'Could not find a ImageLoadingManager control on the page.',
        '/tests/TwoImageLoadingManagers.aspx': 'Only one instance of a ImageLoadingManger can be added to the page.',
    };
    for (const [path, message] of Object.entries(cases)) {
        const page = await get(path);
        assert.strictEqual(page.status, 500, path);
        assert.ok(page.text.includes('System.InvalidOperationException') && page.text.includes(message), path);
    }
});

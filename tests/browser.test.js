// Opens the example page in Debian's headless Chromium, driven by playwright-core.
const test = require('node:test');
const assert = require('node:assert');
const { chromium } = require('playwright-core');

test('the browser loads the images one after another in LoadingOrder, each at its own URL and size', async () => {
    const browser = await chromium.launch({
        executablePath: '/usr/bin/chromium',
        args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'],
    });
    try {
        const page = await browser.newPage();
        const events = [];
        page.on('request', r => r.url().includes('/images/') && events.push('start ' + r.url().split('/').pop()));
        page.on('requestfinished', r => r.url().includes('/images/') && events.push('end ' + r.url().split('/').pop()));
        // Each image answers late, so images loaded together would overlap here.
        await page.route('**/images/*', async route => {
            await new Promise(resolve => setTimeout(resolve, 150));
            await route.continue();
        });
        const lastFinished = page.waitForEvent('requestfinished', r => r.url().endsWith('/images/blue.gif'));
        await page.goto(process.env.BASE_URL + '/Default.aspx');
        await lastFinished;
        await page.waitForFunction(() => document.querySelectorAll('img[src^="images/"]').length === 4 &&
            Array.from(document.images).every(i => i.complete));

        assert.deepStrictEqual(events, ['yellow', 'red', 'green', 'blue'].flatMap(n => ['start ' + n + '.gif', 'end ' + n + '.gif']));
        const images = await page.$$eval('img', all => all.map(i => [i.id, i.getAttribute('src'), i.width, i.height]));
        assert.deepStrictEqual(images, [
            ['RedImage', 'images/red.gif', 120, 80],
            ['BlueImage', 'images/blue.gif', 90, 40],
            ['GreenImage', 'images/green.gif', 60, 60],
            ['YellowImage', 'images/yellow.gif', 50, 50],
        ]);
    } finally {
        await browser.close();
    }
});

// Types into the entry field AMOUNT of the test step FIELDS in Debian's Chromium, as a user of the
// web program does, and prints what the page does: the message an invalid value gets, how many
// requests the click after it posts, the value edited for input, the number that the entry field
// PHONE takes through its text edit pattern, and the doubled amount.
// With "table" or "scroll" it has the rows shown (DOUBLE), then clicks a row of the varying size
// table VARY, or scrolls the list box LIST to the bottom and back to the top, printing the step's
// RESULT after each post.
//   node entryfield.js <FIELDS.ashx URL> [table|scroll]
const { chromium } = require('playwright-core');
(async () => {
  const browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu',
    '--disable-quic', '--no-first-run', '--disable-background-networking', '--disable-component-update', '--disable-sync'] });
  const page = await browser.newPage({ userAgent: 'Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)' });
  page.on('dialog', dialog => { console.log('message: ' + dialog.message()); dialog.accept(); });
  let posted = 0;
  page.on('request', request => { if (request.method() == 'POST') posted++; });
  await page.goto(process.argv[2]);
  const post = async (action) => { await Promise.all([page.waitForNavigation(), action()]); console.log('result: ' + await page.inputValue('#RESULT')); };
  if (process.argv[3]) await post(() => page.click('#DOUBLE'));
  if (process.argv[3] == 'table') await post(() => page.click('#VARY_R2C0'));
  if (process.argv[3] == 'scroll') {
    await post(() => page.$eval('#LIST_TABLEPANEL', panel => panel.scrollTop = panel.scrollHeight));
    await post(() => page.$eval('#LIST_TABLEPANEL', panel => panel.scrollTop = 0));
  }
  if (process.argv[3]) return await browser.close();
  await page.fill('#AMOUNT', '12a4');
  await page.press('#AMOUNT', 'Tab');
  await page.click('#DOUBLE');
  await page.waitForTimeout(1000);
  console.log('posted: ' + posted);
  await page.fill('#AMOUNT', '1234.5');
  await page.press('#AMOUNT', 'Tab');
  console.log('edited: ' + await page.inputValue('#AMOUNT'));
  await page.fill('#PHONE', '555-1234');
  await page.press('#PHONE', 'Tab');
  console.log('phone: ' + await page.inputValue('#PHONE'));
  await Promise.all([page.waitForNavigation(), page.click('#DOUBLE')]);
  console.log('total: ' + await page.inputValue('#TOTAL'));
  await browser.close();
})();

// Client functions the runtime's emitted HTML calls on its page. The window is shown in the page
// itself, so what the controls call on "parent" is this window.
var AppWindow = window;
var IFrameDoc = null;
var lastFocus = null;
var ignoreFocus = false;
var mbClicked = false;

function genGetElementById(id) {
  return document.getElementById(id);
}

// The label an entry field's prompt is rendered as.
function getAssociatedLabel(id) {
  var labels = document.getElementsByTagName('label');
  for (var i = 0; i < labels.length; i++) {
    if (labels[i].htmlFor == id) return labels[i];
  }
  return null;
}

function setLastFocus(id) {
  lastFocus = id;
}

function clearLastFocus() {
  lastFocus = null;
}

// The page keeps room for the window once controls below a growing table have moved.
function resize(height, width, body) {
  body.style.minHeight = height + 'px';
  body.style.minWidth = width + 'px';
}

function launchWindow(url) {
  window.open(url);
}

function getCurrentDocument() {
  return document;
}

function getCurrentWindow() {
  return window;
}

// Menu items the menu data marks disabled.
function DisableMu() {
  if (typeof ItCrt == 'undefined') return;
  for (var i = 0; i < ItCrt.length; i++) {
    var item = ItCrt[i].ItmEle;
    if (item && item.disableItem) {
      item.disabled = true;
      item.style.color = item.disableColor;
    }
  }
}

// The menu elements the menu script built, when its page unloads.
function removeOldMenu() {
  var divs = document.getElementsByTagName('div');
  for (var i = divs.length - 1; i >= 0; i--) {
    if (divs[i].id.indexOf('Menu') == 0) divs[i].parentNode.removeChild(divs[i]);
  }
}

window.onload = function () {
  IFrameDoc = document.body;
  if (typeof genInitTables == 'function') genInitTables();
  if (typeof windowOnLoad == 'function') windowOnLoad();
};

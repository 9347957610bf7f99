// Input helpers the pages call: allow only digits in a box, and trim a field's value.
function isNumberKey(evt) { var c = evt.which ? evt.which : evt.keyCode; return c < 32 || (c >= 48 && c <= 57); }
function trimField(el) { if (el && el.value) { el.value = el.value.replace(/^\s+|\s+$/g, ''); } }

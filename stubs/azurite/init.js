// Prepares the emulator for the add-in, as the storage owner would: creates the container the
// add-in's BlobContainerURL setting names (peltedex; an existing one is kept). It holds no blobs:
// the maker's content (product lists, family files, help files) is not in this repo.
// Signs with sas.js's token. Usage: node init.js [blob service address, default http://127.0.0.1:10000/devstoreaccount1]
const { execFileSync } = require("child_process");
const path = require("path");
const service = process.argv[2] || "http://127.0.0.1:10000/devstoreaccount1";
const sas = execFileSync(process.execPath, [path.join(__dirname, "sas.js")]).toString().trim();

fetch(`${service}/peltedex?restype=container&${sas}`, { method: "PUT" })
  .then(async (r) => {
    if (r.status !== 201 && r.status !== 409) throw new Error(`container peltedex: ${r.status} ${await r.text()}`);
  })
  .catch((e) => { console.error(e.message); process.exit(1); });

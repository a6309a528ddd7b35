// Prepares the emulator for the add-in, as the storage owner would: creates the container the
// add-in's BlobContainerURL setting names (peltedex; an existing one is kept) and puts in it the
// files of the folder blobs/ beside this script, each under its path there (e.g.
// catalogs/products_online_ribbon.json), replacing a blob of that name; other blobs are left alone.
// Signs with sas.js's token. Usage: node init.js [blob service address, default http://127.0.0.1:10000/devstoreaccount1]
const { execFileSync } = require("child_process");
const fs = require("fs");
const path = require("path");
const service = process.argv[2] || "http://127.0.0.1:10000/devstoreaccount1";
const sas = execFileSync(process.execPath, [path.join(__dirname, "sas.js")]).toString().trim();
const blobs = path.join(__dirname, "blobs");

const files = (dir) => fs.readdirSync(dir, { withFileTypes: true })
  .flatMap((e) => (e.isDirectory() ? files(path.join(dir, e.name)) : [path.join(dir, e.name)]));

fetch(`${service}/peltedex?restype=container&${sas}`, { method: "PUT" })
  .then(async (r) => {
    if (r.status !== 201 && r.status !== 409) throw new Error(`container peltedex: ${r.status} ${await r.text()}`);
    for (const file of files(blobs)) {
      const name = path.relative(blobs, file).split(path.sep).join("/");
      const put = await fetch(`${service}/peltedex/${encodeURI(name)}?${sas}`,
        { method: "PUT", headers: { "x-ms-blob-type": "BlockBlob" }, body: fs.readFileSync(file) });
      if (put.status !== 201) throw new Error(`blob ${name}: ${put.status} ${await put.text()}`);
    }
  })
  .catch((e) => { console.error(e.message); process.exit(1); });

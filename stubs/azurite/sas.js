// Prints an account SAS token (blob service; containers and blobs; read, add, create, write, delete,
// list) for the storage emulator's well-known development account, signed with its published
// development key. The add-in's default BlobSasToken setting is this script's output.
// Usage: node sas.js [expiry, default 2099-12-31T00:00:00Z]
const crypto = require("crypto");
const account = "devstoreaccount1";
const key = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
const f = { sv: "2020-10-02", ss: "b", srt: "sco", sp: "rwdlac", se: process.argv[2] || "2099-12-31T00:00:00Z", spr: "https,http" };
// Account SAS string to sign for versions before 2020-12-06:
// account, permissions, services, resource types, start, expiry, IP, protocol, version, each ended by a newline.
const toSign = [account, f.sp, f.ss, f.srt, "", f.se, "", f.spr, f.sv, ""].join("\n");
const sig = crypto.createHmac("sha256", Buffer.from(key, "base64")).update(toSign, "utf8").digest("base64");
const q = new URLSearchParams({ ...f, sig });
console.log(q.toString());

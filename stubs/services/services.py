#!/usr/bin/env python3
"""Stand-in for the servers GitDevelopmentCreator talks to, on one loopback port:
/provisioning/api/ the provisioning API, /gwam/ the GWAM service, /api/database/ the
database-management service (MDM), /stats/ the statistics server and /github/ GitHub's token check.
State lives in memory, seeded from a JSON file of users, Git tokens and database administrators.

    python3 services.py seed.json [--port 53973] [--volume FOLDER]
"""
import argparse
import json
import os
import re
import secrets
import sys
import tempfile
import threading
import uuid
import zipfile
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

# The structure each subscription database should have, and what a new one starts with.
STRUCTURE = {"Companies": 2, "Countries": 1, "Currencies": 1, "Items": 3, "Customers": 2}
INITIAL_STRUCTURE = {"Companies": 1, "Countries": 1, "Items": 2}
CONFIGURATIONS = {
    "default": {"Basic": ["Countries", "Currencies"], "Full": ["Countries", "Currencies", "Companies"]},
    "sample": {"Demo": ["Companies", "Customers", "Items"]},
}

lock = threading.Lock()
state = {"users": {}, "tokens": {}, "admins": [], "jwt": {}, "instances": {}, "databases": {},
         "provisioning": {}, "gwam": {}, "stats": [], "volume": ""}


def answer(result, message="", content=None, code=None):
    body = {"Result": result, "Message": message}
    if content is not None:
        body["Content"] = content
    if code is not None:
        body["Code"] = code
    return body


def account(headers):
    """The account whose JWT the Authorization header carries, or None."""
    try:
        header = json.loads(headers.get("Authorization") or "{}")
    except ValueError:
        return None
    return state["jwt"].get(header.get("securityValue"))


def database(body):
    db = body.get("Database", body) or {}
    return state["databases"].get(db.get("SubscriptionKey") or ""), db


# ---- provisioning API ----------------------------------------------------------------------

def provisioning(method, parts, body, headers):
    if parts == ["login"]:
        if state["users"].get(body.get("Username")) != body.get("Password"):
            return 200, answer(False, "Invalid user name or password", code=401) | {"JwtToken": ""}
        token = secrets.token_hex(16)
        state["jwt"][token] = body["Username"]
        return 200, answer(True, "Welcome " + body["Username"]) | {"JwtToken": token}
    if account(headers) is None:
        return 401, answer(False, "Not authorized")
    if parts[:1] == ["subscriptionsforinstance"] and len(parts) >= 2:
        records = [r for r in state["provisioning"].values() if r["InstanceKey"].upper() == parts[1].upper()]
        return 200, answer(True, "", [{"SubscriptionKey": r["SubscriptionKey"], "Description": r.get("Name")} for r in records])
    if parts[:1] == ["databases"] and len(parts) >= 3:
        record = state["provisioning"].get(parts[2])
        if record is None or record["InstanceKey"].upper() != parts[1].upper():
            return 200, answer(False, "Subscription " + parts[2] + " not found")
        return 200, answer(True, "", record)
    if parts == ["database", "save"]:
        if not body.get("SubscriptionKey") or body.get("InstanceKey", "").upper() not in state["instances"]:
            return 200, answer(False, "Unknown instance or subscription")
        state["provisioning"][body["SubscriptionKey"]] = body
        return 200, answer(True, "Subscription " + body["SubscriptionKey"] + " saved")
    if parts[:2] == ["database", "delete"] and len(parts) == 3:
        key = parts[2]
        if key != (body.get("Database") or {}).get("SubscriptionKey") or state["provisioning"].pop(key, None) is None:
            return 200, answer(False, "Subscription " + key + " not found")
        return 200, answer(True, "Subscription " + key + " deleted")
    return 404, answer(False, "Unknown route")


# ---- GWAM ----------------------------------------------------------------------------------

def gwam(method, parts, body, headers):
    user = account(headers)
    if user is None:
        return 401, answer(False, "Not authorized")
    if parts == ["instances"]:
        key = uuid.uuid4().hex[:12].upper()
        state["instances"][key] = {"SecurityValue": secrets.token_hex(8), "Owner": user,
                                   "DeveloperOnly": body.get("InstanceForDeveloperOnly", False)}
        return 200, answer(True, "Instance " + key + " registered",
                           {"InstanceKey": key, "SecurityValue": state["instances"][key]["SecurityValue"]})
    if parts[:1] == ["subscriptions"] and len(parts) == 2 and method == "GET":
        record = state["gwam"].get(parts[1])
        if record is None:
            return 200, answer(False, "No activation for " + parts[1])
        return 200, answer(True, "", record)
    if parts == ["subscriptions", "save"]:
        instance = state["instances"].get((body.get("InstanceKey") or "").upper())
        if instance is None or instance["SecurityValue"] != body.get("SecurityValue"):
            return 200, answer(False, "Unknown instance")
        try:
            token = json.loads(body.get("SubscriptionToken") or "")
        except ValueError:
            return 200, answer(False, "Invalid subscription token")
        state["gwam"][body["SubscriptionKey"]] = {"SubscriptionToken": token, "CompanyInfo": body.get("CompanyInfo") or ""}
        return 200, answer(True, "Activation saved")
    if parts[:2] == ["subscriptions", "delete"] and len(parts) == 3:
        state["gwam"].pop(parts[2], None)
        return 200, answer(True, "Subscription " + parts[2] + " removed")
    return 404, answer(False, "Unknown route")


# ---- database management -------------------------------------------------------------------

def structure_messages(db):
    messages = []
    for table, version in STRUCTURE.items():
        have = db["tables"].get(table)
        if have is None:
            messages.append({"Message": "Table " + table + " missing"})
        elif have["version"] < version:
            messages.append({"Message": "Table %s at version %d, expected %d" % (table, have["version"], version)})
    return messages


def admin_valid(credentials):
    return any(a["Server"].lower() == (credentials.get("Server") or "").lower() and a["Login"] == credentials.get("Login")
               and a["Password"] == credentials.get("Password") and str(a.get("Provider", "1")) == str(credentials.get("Provider"))
               for a in state["admins"])


def import_rows(db, tables, delete, overwrite):
    counts = {}
    for table, rows in tables.items():
        if table not in db["tables"]:
            continue
        target = db["tables"][table]["rows"]
        if delete:
            target.clear()
        added = 0
        for row in rows:
            present = next((i for i, r in enumerate(target) if r.get("Code") == row.get("Code")), None)
            if present is None:
                target.append(row)
                added += 1
            elif overwrite:
                target[present] = row
                added += 1
        counts[table] = added
    return counts


def mdm(method, parts, body, headers):
    route = "/".join(parts)
    if route == "testconnection":
        if admin_valid(body):
            return 200, answer(True, "Connection to " + body["Server"] + " succeeded")
        return 200, answer(False, "Login failed for " + str(body.get("Login")) + " on " + str(body.get("Server")))
    if route in ("configurenewsubscription", "configurenewsubscription/onprem"):
        credentials, requested = body.get("AdminCredentials") or {}, body.get("Database") or {}
        if not admin_valid(credentials):
            return 200, answer(False, "Invalid administrator credentials", code=1)
        name = requested.get("Dbname")
        if not name or any(d["record"]["Dbname"] == name and d["record"]["Dbserver"] == credentials["Server"] for d in state["databases"].values()):
            return 200, answer(False, "Database name missing or already used", code=2)
        key = "S" + uuid.uuid4().hex[:10].upper()
        record = {"InstanceKey": requested.get("InstanceKey"), "SubscriptionKey": key, "Name": body.get("Description") or name,
                  "Dbserver": credentials["Server"], "Dbname": name, "Dbowner": name + "_owner",
                  "Dbpassword": secrets.token_hex(6), "Provider": credentials.get("Provider")}
        state["databases"][key] = {"record": record,
                                   "tables": {t: {"version": v, "rows": []} for t, v in INITIAL_STRUCTURE.items()}}
        return 200, answer(True, "Subscription database " + name + " created", {"Database": record})
    if parts[:1] == ["configurations"] and len(parts) >= 3:
        configurations = CONFIGURATIONS.get(parts[1].lower())
        if configurations is None:
            return 200, answer(False, "Unknown data type " + parts[1])
        return 200, answer(True, "", configurations)
    db, requested = database(body)
    if db is None:
        return 200, answer(False, "Subscription database " + str(requested.get("SubscriptionKey")) + " not found", [])
    if route == "checkstructure":
        messages = structure_messages(db)
        return 200, answer(not messages, "Structure is up to date" if not messages else "Structure differs", messages)
    if route == "upgradestructure":
        changed = structure_messages(db)
        for table, version in STRUCTURE.items():
            db["tables"].setdefault(table, {"version": version, "rows": []})["version"] = version
        return 200, answer(True, "%d tables upgraded" % len(changed))
    if route == "deleteobjects":
        count = len(db["tables"])
        db["tables"].clear()
        return 200, answer(True, "%d tables dropped" % count)
    if route == "deletecontents":
        count = sum(len(t["rows"]) for t in db["tables"].values())
        for table in db["tables"].values():
            table["rows"].clear()
        return 200, answer(True, "%d rows deleted" % count)
    if route == "export":
        path = os.path.join(state["volume"], "%s-%s.zip" % (db["record"]["SubscriptionKey"], uuid.uuid4().hex[:6]))
        with zipfile.ZipFile(path, "w") as archive:
            for name, table in db["tables"].items():
                root = ET.Element("Table", name=name)
                for row in table["rows"]:
                    ET.SubElement(root, "Row", {k: str(v) for k, v in row.items()})
                archive.writestr(name + ".xml", ET.tostring(root, encoding="unicode"))
        return 200, answer(True, "Data exported to " + path)
    parameters = body.get("ImportParameters") or {}
    if route == "import/custom":
        try:
            with zipfile.ZipFile(body.get("ImportKey") or "") as archive:
                tables = {}
                for entry in archive.namelist():
                    root = ET.fromstring(archive.read(entry))
                    tables[root.get("name")] = [dict(r.attrib) for r in root.findall("Row")]
        except (OSError, zipfile.BadZipFile, ET.ParseError) as error:
            return 200, answer(False, "Unable to read " + str(body.get("ImportKey")) + ": " + str(error))
    elif parts[:1] == ["import"] and len(parts) == 4:
        listed = CONFIGURATIONS.get(parts[1].lower(), {}).get(parts[3])
        if listed is None:
            return 200, answer(False, "Unknown configuration " + parts[3])
        iso = parts[2].upper()
        tables = {t: [{"Code": "%s-%s-%d" % (iso, t[:3].upper(), i), "Description": "%s %s %d" % (parts[1], t, i)} for i in range(1, 4)] for t in listed}
    else:
        return 404, answer(False, "Unknown route")
    counts = import_rows(db, tables, parameters.get("DeleteTableContext"), parameters.get("OverwriteRecord"))
    return 200, answer(True, "Imported " + ", ".join("%s: %d" % kv for kv in sorted(counts.items())))


# ---- statistics and GitHub ------------------------------------------------------------------

def stats(method, parts, body, headers):
    if method == "GET":
        return 200, state["stats"]
    state["stats"].append({"kind": "/".join(parts), "body": body})
    print("statistics %s: %s" % ("/".join(parts), json.dumps(body)), flush=True)
    return 200, answer(True, "received")


def github(method, parts, body, headers):
    token = (headers.get("Authorization") or "").replace("token ", "", 1)
    if parts != ["notifications"] or token not in state["tokens"]:
        return 401, {"message": "Bad credentials"}
    return 200, ([], {"github-authentication-token-expiration": state["tokens"][token]})


SERVICES = {"provisioning/api": provisioning, "gwam": gwam, "api/database": mdm, "stats": stats, "github": github}


class Handler(BaseHTTPRequestHandler):
    def handle_request(self, method):
        path = self.path.split("?")[0].strip("/")
        prefix = next((p for p in SERVICES if path == p or path.startswith(p + "/")), None)
        length = int(self.headers.get("Content-Length") or 0)
        raw = self.rfile.read(length) if length else b""
        try:
            body = json.loads(raw) if raw else {}
        except ValueError:
            body = {}
        if prefix is None:
            status, result = 404, {"Result": False, "Message": "Unknown service"}
        else:
            parts = [p for p in path[len(prefix):].split("/") if p]
            with lock:
                status, result = SERVICES[prefix](method, parts, body, self.headers)
        extra = {}
        if isinstance(result, tuple):
            result, extra = result
        data = json.dumps(result).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        for name, value in extra.items():
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.handle_request("GET")

    def do_POST(self):
        self.handle_request("POST")

    def log_message(self, format, *args):
        sys.stderr.write("services: " + (format % args) + "\n")


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("seed")
    parser.add_argument("--port", type=int, default=53973)
    parser.add_argument("--volume", default=os.path.join(tempfile.gettempdir(), "services-volume"))
    args = parser.parse_args()
    with open(args.seed) as seed_file:
        seed = json.load(seed_file)
    state["users"] = {u["Username"]: u["Password"] for u in seed.get("users", [])}
    state["tokens"] = {t["Token"]: t["Expiration"] for t in seed.get("gitTokens", [])}
    state["admins"] = seed.get("databaseAdministrators", [])
    state["volume"] = args.volume
    os.makedirs(args.volume, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("services listening on 127.0.0.1:%d" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()

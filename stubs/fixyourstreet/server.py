"""Stand-in for the Fix Your Street service, which can't be reached here.

Answers the calls FixYourStreetClient makes (getincidents.php, getcomments.php, givecomments.php,
removecomment.php, statusupdate.php) from a JSON file of incidents and comments. The file is the
store: it is read again whenever it changes on disk, and every write is saved back to it.
Usage: server.py DATA_FILE PORT
"""
import json
import os
import sys
from datetime import datetime
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse
from xml.sax.saxutils import escape

DATA_FILE, PORT = sys.argv[1], int(sys.argv[2])
STATUSES = "OPCM"


def load():
    with open(DATA_FILE) as f:
        return json.load(f)


def save(data):
    with open(DATA_FILE, "w") as f:
        json.dump(data, f, indent=1)


def element(name, value):
    if isinstance(value, list):
        inner = "".join(element({"categories": "category", "media": "media_item"}[name], v) for v in value)
        return "<%s>%s</%s>" % (name, inner, name)
    if isinstance(value, dict):
        return "<%s>%s</%s>" % (name, "".join(element(k, v) for k, v in value.items()), name)
    return "<%s>%s</%s>" % (name, escape(str(value)), name)


def select(records, value, limit):
    """The record forms of incident_id and comment_id: last, N, nN, pN, >N (iN is the caller's)."""
    if value == "last":
        return None, max([r["id"] for r in records] or [0])
    if value.startswith(">"):
        return sorted((r for r in records if r["id"] > int(value[1:])), key=lambda r: r["id"]), None
    if value.startswith("n"):
        found = sorted((r for r in records if r["id"] > int(value[1:])), key=lambda r: r["id"])
    elif value.startswith("p"):
        found = sorted((r for r in records if r["id"] < int(value[1:])), key=lambda r: -r["id"])
    else:
        return [r for r in records if r["id"] == int(value)], None
    return found[:limit], None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        data = load()
        page = url.path.rsplit("/", 1)[-1]
        body = getattr(self, page.replace(".php", ""), self.unknown)(data, query)
        self.send_response(200)
        self.send_header("Content-Type", "text/xml")
        self.end_headers()
        self.wfile.write(("<?xml version=\"1.0\"?><response>%s</response>" % body).encode())

    def log_message(self, *args):
        pass

    def unknown(self, data, query):
        return error(404, "Unknown call")

    def getincidents(self, data, query):
        incidents = data["incidents"]
        stat = query.get("stat", "").upper()
        if stat:
            incidents = [i for i in incidents if i["status"] == stat]
        records, maxid = select(incidents, query.get("incident_id", ""), int(query.get("li") or 1))
        if records is None:
            return element("maxid", maxid)
        return "".join(element("record", r) for r in records)

    def getcomments(self, data, query):
        comments = data["comments"]
        if query.get("filter") == "x":
            comments = [c for c in comments if not c.get("authority")]
        value = query.get("comment_id", "")
        if value.startswith("i"):
            records = [c for c in comments if c["incident_id"] == int(value[1:])]
        else:
            records, maxid = select(comments, value, int(query.get("li") or 1))
            if records is None:
                return element("maxid", maxid)
        return "".join(element("record", {k: v for k, v in c.items() if k != "authority"}) for c in records)

    def givecomments(self, data, query):
        incident = int(query.get("incident_id") or 0)
        if not any(i["id"] == incident for i in data["incidents"]):
            return error(1, "Incident not found")
        if not query.get("comment_description"):
            return error(2, "No comment given")
        new_id = max([c["id"] for c in data["comments"]] or [0]) + 1
        data["comments"].append({"id": new_id, "incident_id": incident, "comment_author": query.get("comment_author", ""),
                                 "comment_description": query["comment_description"], "comment_active": 1,
                                 "comment_date": datetime.now().strftime("%Y-%m-%d %H:%M:%S"), "authority": 1})
        save(data)
        return element("comment_id", new_id) + element("error", 0)

    def removecomment(self, data, query):
        kept = [c for c in data["comments"] if c["id"] != int(query.get("id") or 0)]
        if len(kept) == len(data["comments"]):
            return error(3, "Comment not found")
        data["comments"] = kept
        save(data)
        return element("error", 0)

    def statusupdate(self, data, query):
        stat = query.get("stat", "")
        if len(stat) != 1 or stat not in STATUSES:
            return error(4, "Unknown status")
        for incident in data["incidents"]:
            if incident["id"] == int(query.get("id") or 0):
                incident["status"] = stat
                save(data)
                return element("error", 0)
        return error(1, "Incident not found")


def error(code, description):
    return element("error", code) + element("error_description", description)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()

#!/usr/bin/env python3
"""Stand-in for the fulfillment services (DEE, DFE, Client and Logging), which can't be had here.

Serves their REST routes over HTTPS on localhost from services.json, keeping state in memory
while it runs. Usage: python3 stubs/fulfillment_services.py [port]  (default 8443); the
certificate comes from stubs/setup.
"""
import json
import os
import ssl
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
DOWNLOAD_STATUSES = ["NotStarted", "InProgress", "Completed", "Failed"]
COMPLETED = 2
REQUESTED, ALREADY_REQUESTED = 0, 1
NO_WORK, WORK_PENDING = 0, 1

with open(os.path.join(HERE, "services.json")) as data_file:
    DATA = json.load(data_file)
DEVICES = {tag: [dict(Status=0, DownloadStatus=0, **e) for e in ents] for tag, ents in DATA["devices"].items()}
DOWNLOADS = {}  # (device, entitlement ID) -> download
LOGS = []


class NotFound(Exception):
    pass


def entitlement(device, entitlement_id):
    for ent in DEVICES.get(device, []):
        if ent["ID"] == int(entitlement_id):
            return ent
    raise NotFound()


def pending(device):
    return [d for (tag, ent_id), d in DOWNLOADS.items()
            if tag == device and entitlement(tag, ent_id)["DownloadStatus"] != COMPLETED]


def get_entitlements(q, handler):
    if q["deviceID"] not in DEVICES:
        raise NotFound()
    return DEVICES[q["deviceID"]]


def request_download(q, handler):
    ent = entitlement(q["deviceID"], q["entitlementID"])
    key = (q["deviceID"], ent["ID"])
    if key in DOWNLOADS:
        return ALREADY_REQUESTED
    DOWNLOADS[key] = {"DigitalDownloadID": ent["ID"], "PackageID": ent["PackageID"],
                      "TorritixDescription": ent["Description"]}
    return REQUESTED


def update_download_status(q, handler):
    try:
        ent = entitlement(q["deviceID"], q["entitlementID"])
    except NotFound:
        return False
    status = q["status"]
    ent["DownloadStatus"] = int(status) if status.isdigit() else DOWNLOAD_STATUSES.index(status)
    return True


def get_pending_downloads(q, handler):
    return pending(q["deviceID"])


def get_regional_config(q, handler):
    config = DATA["configs"].get(q["key"])
    if config is None:
        return ""
    values = "".join("<%s>%s</%s>" % (name, escape(str(value).lower() if isinstance(value, bool) else str(value)), name)
                     for name, value in sorted(config.items()))
    return ('<AppConfig xmlns="http://schemas.datacontract.org/2004/07/Torritix.Evrovex.WebApps.Fulfillment.Client">'
            + values + "</AppConfig>")


def get_has_work(q, handler):
    device = q["serviceTag"] or handler.headers.get("X-Torritix-STP", "")
    return WORK_PENDING if pending(device) else NO_WORK


def send_log(q, handler):
    LOGS.append(handler.body)
    print("log: %d bytes from device %s" % (len(handler.body), handler.headers.get("X-Torritix-STP")), flush=True)
    return None


ROUTES = {
    ("GET", "/DEEServices/DEE.svc/GetEntitlements"): get_entitlements,
    ("POST", "/DEEServices/DEE.svc/RequestDownload"): request_download,
    ("POST", "/DEEServices/DEE.svc/UpdateDownloadStatus"): update_download_status,
    ("GET", "/DFEServices/DFE.svc/GetPendingDownloads"): get_pending_downloads,
    ("GET", "/ClientServices/Client.svc/GetRegionalConfig"): get_regional_config,
    ("GET", "/ClientServices/Client.svc/GetHasWork"): get_has_work,
    ("POST", "/ClientServices/Client.svc/Logging/"): send_log,
}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def answer(self):
        url = urlsplit(self.path)
        self.body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        print("%s %s STP=%s version=%s" % (self.command, self.path, self.headers.get("X-Torritix-STP"),
                                           self.headers.get("X-Torritix-CirrusClientVersion")), flush=True)
        query = {name: values[0] for name, values in parse_qs(url.query, keep_blank_values=True).items()}
        route = ROUTES.get((self.command, url.path))
        try:
            if route is None:
                raise NotFound()
            result = route(query, self)
            reply, status = (b"" if result is None else json.dumps(result).encode()), 200
        except (NotFound, KeyError, ValueError):
            reply, status = b"", 404
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)

    do_GET = do_POST = answer

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8443
    server = ThreadingHTTPServer(("localhost", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(os.path.join(HERE, "cert.pem"), os.path.join(HERE, "key.pem"))
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print("listening on https://localhost:%d/" % port, flush=True)
    server.serve_forever()

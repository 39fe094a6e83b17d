#!/usr/bin/env python3
# A stand-in for Amazon CloudFront's old distribution API (version 2008-06-30), enough for the
# calls S3Transfer's client makes: create, list, get info, get config, set config, delete.
# Distributions are kept in memory. Python 3 standard library only.
# Usage: cloudfront_server.py PORT   (listens on 127.0.0.1)
import sys, uuid, threading
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.etree import ElementTree as ET
from xml.sax.saxutils import escape

NS = 'http://cloudfront.amazonaws.com/doc/2008-06-30/'
BASE = '/2008-06-30/distribution'
FIELDS = ('Origin', 'CallerReference', 'CNAME', 'Comment', 'Enabled')
dists = {}          # id -> {'config': dict, 'etag': str, 'modified': str, 'domain': str}
lock = threading.Lock()


def now():
    return datetime.now(timezone.utc).strftime('%Y-%m-%dT%H:%M:%SZ')


def parse_config(body):
    root = ET.fromstring(body)
    if root.tag not in ('{%s}DistributionConfig' % NS, 'DistributionConfig'):
        raise ValueError('not a DistributionConfig')
    config = {}
    for child in root:
        name = child.tag.split('}')[-1]
        if name in FIELDS:
            config[name] = (child.text or '').strip()
    if not config.get('Origin') or not config.get('CallerReference') or config.get('Enabled') not in ('true', 'false'):
        raise ValueError('Origin, CallerReference and Enabled (true or false) are required')
    return config


def config_xml(config):
    return ''.join('<%s>%s</%s>' % (f, escape(config[f]), f) for f in FIELDS if f in config)


def document(root, inner):
    # the client drops the first line of a reply: the declaration stands on a line of its own
    return ('<?xml version="1.0" encoding="UTF-8"?>\n<%s xmlns="%s">%s</%s>' % (root, NS, inner, root)).encode('utf-8')


def distribution_xml(d_id, d):
    inner = '<Id>%s</Id><Status>%s</Status><LastModifiedTime>%s</LastModifiedTime><DomainName>%s</DomainName>' % (
        d_id, 'Deployed', d['modified'], d['domain'])
    return document('Distribution', inner + '<DistributionConfig>%s</DistributionConfig>' % config_xml(d['config']))


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def log_message(self, *args):
        pass

    def reply(self, status, body=b'', etag=None, location=None):
        self.send_response(status)
        if etag:
            self.send_header('ETag', etag)
        if location:
            self.send_header('Location', location)
        self.send_header('x-amz-request-id', uuid.uuid4().hex.upper())
        if body:
            self.send_header('Content-Type', 'text/xml')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        if body and self.command != 'HEAD':
            self.wfile.write(body)

    def error(self, status, code, message):
        inner = '<Error><Type>Sender</Type><Code>%s</Code><Message>%s</Message></Error><RequestId>%s</RequestId>' % (
            code, escape(message), uuid.uuid4().hex)
        self.reply(status, document('ErrorResponse', inner))

    def body(self):
        n = int(self.headers.get('Content-Length') or 0)
        return self.rfile.read(n) if n else b''

    def route(self):
        """(id, is_config) for the path, or None when it is not a distribution path."""
        path = self.path.split('?', 1)[0].rstrip('/')
        if path == BASE:
            return '', False
        if not path.startswith(BASE + '/'):
            return None
        parts = path[len(BASE) + 1:].split('/')
        if len(parts) == 1:
            return parts[0], False
        if len(parts) == 2 and parts[1] == 'config':
            return parts[0], True
        return None

    def dist(self, d_id):
        d = dists.get(d_id)
        if d is None:
            self.error(404, 'NoSuchDistribution', 'The specified distribution does not exist.')
        return d

    def etag_ok(self, d):
        if self.headers.get('If-Match') is None:
            self.error(400, 'InvalidIfMatchVersion', 'The If-Match version is missing.')
            return False
        if self.headers.get('If-Match') != d['etag']:
            self.error(412, 'PreconditionFailed', 'The precondition given in one or more of the request-header fields evaluated to false.')
            return False
        return True

    def do_POST(self):
        r = self.route()
        body = self.body()
        if r != ('', False):
            return self.error(404, 'NotFound', 'No such resource.')
        try:
            config = parse_config(body)
        except (ET.ParseError, ValueError) as e:
            return self.error(400, 'MalformedXML', str(e))
        with lock:
            for d_id, d in dists.items():
                if d['config']['CallerReference'] == config['CallerReference']:
                    return self.error(409, 'DistributionAlreadyExists', 'The caller reference is in use by ' + d_id)
            d_id = 'E' + uuid.uuid4().hex[:13].upper()
            d = {'config': config, 'etag': uuid.uuid4().hex[:14].upper(), 'modified': now(),
                 'domain': d_id.lower() + '.cloudfront.net'}
            dists[d_id] = d
            self.reply(201, distribution_xml(d_id, d), d['etag'], BASE + '/' + d_id)

    def do_GET(self):
        r = self.route()
        if r is None:
            return self.error(404, 'NotFound', 'No such resource.')
        d_id, is_config = r
        with lock:
            if not d_id:
                summaries = ''
                for i, d in dists.items():
                    summaries += ('<DistributionSummary><Id>%s</Id><Status>Deployed</Status><LastModifiedTime>%s</LastModifiedTime>'
                                  '<DomainName>%s</DomainName>%s</DistributionSummary>') % (
                        i, d['modified'], d['domain'],
                        config_xml({k: v for k, v in d['config'].items() if k != 'CallerReference'}))
                inner = '<Marker></Marker><MaxItems>100</MaxItems><IsTruncated>false</IsTruncated>' + summaries
                return self.reply(200, document('DistributionList', inner))
            d = self.dist(d_id)
            if d is None:
                return
            if is_config:
                return self.reply(200, document('DistributionConfig', config_xml(d['config'])), d['etag'])
            self.reply(200, distribution_xml(d_id, d), d['etag'])

    def do_PUT(self):
        r = self.route()
        body = self.body()
        if r is None or not r[0] or not r[1]:
            return self.error(404, 'NotFound', 'No such resource.')
        with lock:
            d = self.dist(r[0])
            if d is None or not self.etag_ok(d):
                return
            try:
                config = parse_config(body)
            except (ET.ParseError, ValueError) as e:
                return self.error(400, 'MalformedXML', str(e))
            if config['CallerReference'] != d['config']['CallerReference']:
                return self.error(400, 'IllegalUpdate', 'The CallerReference of a distribution cannot change.')
            d['config'], d['etag'], d['modified'] = config, uuid.uuid4().hex[:14].upper(), now()
            self.reply(200, distribution_xml(r[0], d), d['etag'])

    def do_DELETE(self):
        r = self.route()
        if r is None or not r[0] or r[1]:
            return self.error(404, 'NotFound', 'No such resource.')
        with lock:
            d = self.dist(r[0])
            if d is None or not self.etag_ok(d):
                return
            if d['config']['Enabled'] != 'false':
                return self.error(409, 'DistributionNotDisabled', 'The distribution must be disabled before it is deleted.')
            del dists[r[0]]
            self.reply(204)


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass

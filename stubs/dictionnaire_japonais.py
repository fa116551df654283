#!/usr/bin/env python3
"""Stand-in for the site www.dictionnaire-japonais.com, which TestVocab's dictionary button
(Form1.OpenDictionnary) asks and which can't be reached from here. Not the real site.

An HTTP server bound to 127.0.0.1 on the port given on the command line, reached as TestVocab's
HTTP proxy (http_proxy=http://127.0.0.1:PORT), so request lines carry the full address:
  GET /rechercher.php?...&mot=WORD  a result page: first the script's detail() function, then a
                                    "detail(N)" link per entry of mots.txt holding WORD, N being
                                    the entry's line number in that file;
  GET /vocabulaire_N.html           the page of entry N.
Usage: dictionnaire_japonais.py PORT
"""
import html, os, re, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

WORDS = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'mots.txt')


def entries():
    with open(WORDS, encoding='utf-8') as f:
        return [line.rstrip('\n').split(';') for line in f if ';' in line]


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        words = entries()
        page = re.fullmatch(r'/vocabulaire_(\d+)\.html', url.path)
        if url.path == '/rechercher.php':
            word = parse_qs(url.query).get('mot', [''])[0]
            links = ''.join('<li><a href="javascript:detail(%d)">%s : %s</a></li>\n' % (n, html.escape(jp), html.escape(fr))
                            for n, (jp, fr) in enumerate(words, 1) if word and (word in jp or word in fr))
            body = ('<html><head><script>function detail(n) { location.href = "vocabulaire_" + n + ".html"; }</script></head>\n'
                    '<body><h1>%s</h1><ul>\n%s</ul></body></html>\n' % (html.escape(word), links))
        elif page and 1 <= int(page.group(1)) <= len(words):
            jp, fr = words[int(page.group(1)) - 1]
            body = '<html><body><h1>%s</h1><p>%s</p></body></html>\n' % (html.escape(jp), html.escape(fr))
        else:
            return self.send_error(404)
        data = body.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()

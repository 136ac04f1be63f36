// Stand-in for the vendor's Socket.IO relay, HS account API and the NHIS qualification service
// (qualification, mobile-card QR, health-checkup targets): one process on 127.0.0.1:3100.
//
// Relay (namespaces /hs, /desk, /web-app):
//   - a socket that emits `joinRoom` with a room string joins that room and becomes the room's daemon socket in that
//     namespace; the latest joiner wins and the previous daemon gets `leaveRoom` { room }.
//   - room rule for the apps' side: a client names its room in the handshake query (`?room=R`). Any other event E it
//     emits with payload P and an ack is forwarded to the daemon socket of R in the same namespace (timeout 25 s), and the
//     daemon's ack is returned; without a daemon the ack is { error: "no daemon in room", code: "NO_DAEMON" };
//     no answer in time: { error: "daemon did not answer", code: "TIMEOUT" }.
// HTTP (data from users.json and insured.json in this folder):
//   POST /api/auth/signin, GET /api/users/{id}/settings/reading,
//   POST /nhis/qualification, POST /nhis/qr, POST /nhis/checkup, GET /_log (every request received: method, path, body).
const fs = require('fs');
const http = require('http');
const path = require('path');
const { Server } = require('socket.io');

const PORT = 3100;
const ACK_TIMEOUT_MS = 25000; // below emit.js's 30 s, so the client sees the TIMEOUT ack
const requestLog = [];

const load = (file) => JSON.parse(fs.readFileSync(path.join(__dirname, file), 'utf8'));

function send(res, status, body) {
    res.writeHead(status, { 'Content-Type': 'application/json; charset=utf-8' });
    res.end(JSON.stringify(body));
}

function findInsured(jumin) {
    const key = String(jumin || '').replace(/-/g, '');
    return load('insured.json').find((p) => p.jumin === key);
}

function route(method, url, body) {
    let m;
    if (method === 'POST' && url === '/api/auth/signin') {
        const user = load('users.json').find((u) => u.userId === body.userId && u.password === body.password);
        if (!user) return [401, { message: '아이디 또는 비밀번호가 올바르지 않습니다.' }];
        const { password, reading, settings, ...rest } = user;
        return [200, body.withSettings ? { ...rest, settings } : rest];
    }
    if (method === 'GET' && (m = url.match(/^\/api\/users\/([^/]+)\/settings\/reading$/))) {
        const user = load('users.json').find((u) => u.id === decodeURIComponent(m[1]));
        return user ? [200, user.reading] : [404, { message: '사용자를 찾을 수 없습니다.' }];
    }
    if (method === 'POST' && url === '/nhis/qualification') {
        const p = findInsured(body.jumin);
        if (!p) return [404, { errorMessage: '자격 조회 결과가 없습니다.' }];
        if (body.suname && body.suname !== p.name) return [404, { errorMessage: '수진자 성명이 일치하지 않습니다.' }];
        const { yuhyung, sedaejuNm, jongbl, asylmSym, protAdminSym, disRegPrson1, disRegPrson3 } = p;
        return [200, { yuhyung, sedaejuNm, jongbl, asylmSym, protAdminSym, disRegPrson1, disRegPrson3 }];
    }
    if (method === 'POST' && url === '/nhis/qr') {
        const p = load('insured.json').find((x) => body.qrCode && x.qrCode === body.qrCode);
        if (!p) return [404, { errorMessage: '유효하지 않은 QR 코드입니다.' }];
        return [200, { sujinjaJuminNo: p.jumin, sujinjaJuminNm: p.name, errorMessage: null }];
    }
    if (method === 'POST' && url === '/nhis/checkup') {
        const p = findInsured(body.jumin);
        if (!p) return [404, { errorMessage: '검진 대상 조회 결과가 없습니다.' }];
        const gumjinRows = p.checkups.map((c) => ({ hcTargetPatternCode: c.code, hcTargetPatternName: c.name }));
        return [200, { gumjinDataList: { gumjinRows } }];
    }
    return [404, { message: 'not found' }];
}

const server = http.createServer((req, res) => {
    let raw = '';
    req.setEncoding('utf8');
    req.on('data', (chunk) => (raw += chunk));
    req.on('end', () => {
        const url = req.url.split('?')[0];
        if (req.method === 'GET' && url === '/_log') return send(res, 200, requestLog);
        try {
            const body = raw ? JSON.parse(raw) : {};
            requestLog.push({ method: req.method, path: url, body });
            const [status, result] = route(req.method, url, body);
            send(res, status, result);
        } catch (e) {
            send(res, 500, { message: e.message });
        }
    });
});

const io = new Server(server);

for (const name of ['/hs', '/desk', '/web-app']) {
    const daemons = new Map(); // room -> daemon socket
    io.of(name).on('connection', (socket) => {
        socket.on('joinRoom', (room) => {
            const previous = daemons.get(room);
            if (previous && previous !== socket) {
                previous.leave(room);
                previous.emit('leaveRoom', { room });
            }
            daemons.set(room, socket);
            socket.join(room);
        });

        socket.onAny((event, ...args) => {
            if (event === 'joinRoom') return;
            const ack = typeof args[args.length - 1] === 'function' ? args.pop() : () => {};
            const daemon = daemons.get(socket.handshake.query.room);
            if (!daemon || daemon === socket) return ack({ error: 'no daemon in room', code: 'NO_DAEMON' });
            daemon.timeout(ACK_TIMEOUT_MS).emit(event, ...args, (err, ...reply) => {
                if (err) return ack({ error: 'daemon did not answer', code: 'TIMEOUT' });
                ack(...reply);
            });
        });

        socket.on('disconnect', () => {
            for (const [room, s] of daemons) if (s === socket) daemons.delete(room);
        });
    });
}

server.listen(PORT, '127.0.0.1', () => console.log(`stand-in server on http://127.0.0.1:${PORT}`));

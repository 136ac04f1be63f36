// Stand-in for the apps' side of the relay (questionnaire tablet, ClickDesk, ward web app):
//   node stubs/emit.js <namespace> <room> <event> '<json>'
// connects to http://127.0.0.1:3100 as a client of <room> (handshake query `room`, see server.js),
// emits <event> with the JSON payload and an ack, prints the ack as JSON and exits; exit code 1 on error or after 30 s.
// Speaks Engine.IO 4 / Socket.IO 5 over a WebSocket (package `ws`, installed with socket.io).
const WebSocket = require('ws');

const [nsArg, room, event, json] = process.argv.slice(2);
if (!nsArg || !room || !event || !json) {
    console.error("usage: node emit.js <namespace> <room> <event> '<json>'");
    process.exit(2);
}
const payload = JSON.parse(json);
const prefix = nsArg + ',';

const fail = (message) => {
    console.error(message);
    process.exit(1);
};
setTimeout(() => fail(`timeout: no ack for ${event} within 30 s`), 30000);

const ws = new WebSocket(`ws://127.0.0.1:3100/socket.io/?EIO=4&transport=websocket&room=${encodeURIComponent(room)}`);
ws.on('error', (e) => fail(e.message));
ws.on('message', (data) => {
    const msg = data.toString();
    if (msg[0] === '0') {
        ws.send('40' + prefix); // Engine.IO open -> Socket.IO CONNECT to the namespace
    } else if (msg === '2') {
        ws.send('3'); // ping -> pong
    } else if (msg.startsWith('44' + prefix)) {
        fail('connect error: ' + msg.slice(2 + prefix.length));
    } else if (msg.startsWith('40' + prefix)) {
        ws.send('42' + prefix + '1' + JSON.stringify([event, payload])); // EVENT with ack id 1
    } else if (msg.startsWith('43' + prefix + '1')) {
        const args = JSON.parse(msg.slice(3 + prefix.length));
        process.stdout.write(JSON.stringify(args[0]) + '\n', () => process.exit(0));
    }
});

// Starts dynalite (in memory) on a free loopback port, runs the rest of the command line with
// DYNAMODB_ENDPOINT pointing at it, and exits with the command's exit code.
const { spawn } = require('child_process');
const dynalite = require('dynalite');

const server = dynalite({ createTableMs: 0, deleteTableMs: 0, updateTableMs: 0 });

server.listen(0, '127.0.0.1', () => {
  const endpoint = 'http://127.0.0.1:' + server.address().port;
  const [command, ...args] = process.argv.slice(2);
  const child = spawn(command, args, {
    stdio: 'inherit',
    env: { ...process.env, DYNAMODB_ENDPOINT: endpoint },
  });
  for (const signal of ['SIGINT', 'SIGTERM']) process.on(signal, () => child.kill(signal));
  child.on('error', (err) => {
    console.error(err.message);
    server.close(() => process.exit(1));
  });
  child.on('exit', (code) => {
    server.close(() => process.exit(code === null ? 1 : code));
  });
});

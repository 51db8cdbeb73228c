// A stand-in for the game's server: listens on localhost, port 2412 unless another is given.
using System;
using Microsoft.Extensions.Hosting;

int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 2412;
GameServer.start(port).WaitForShutdown();

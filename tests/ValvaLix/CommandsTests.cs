/*
 * Tests ValvaLix command messaging and remote invocation over a real loopback TCP connection.
 * Connect accepts exactly one client and runs the server delegate on a background task, handing
 * back the client stream. The first test drives a CommandsServer until a shutdown command sets
 * stop. The second calls a RenderServer through a RemoteInvoker proxy. The third shows that the
 * handshake rejects a client interface that differs from the server's.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using ValvaLix.Messages;
using ValvaLix.Messages.Remoting;
using Xunit;

namespace Program.Tests.ValvaLix
{
    public class CommandsTests
    {
        /// <summary>Runs the server side on one end of a loopback connection and hands back the other end.</summary>
        private static NetworkStream Connect(Action<NetworkStream> serve, out Task server)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the client.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The accept is started before connecting, and Result then blocks until the client's
            // connection is accepted. The listener is stopped after this one accept, but the
            // accepted connection stays open.
            var accepting = listener.AcceptTcpClientAsync();
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            var serverClient = accepting.Result;
            listener.Stop();
            // The server runs on the thread pool and disposes its client when serve returns or
            // throws. The returned task lets the test wait for it to finish.
            server = Task.Run(() =>
            {
                using (serverClient)
                    serve(serverClient.GetStream());
            });
            return client.GetStream();
        }

        [Fact]
        public void ClientCommandsAreAnsweredByTheServerUntilItIsToldToStop()
        {
            Task server;
            using (var stream = Connect(s =>
            {
                var commandsServer = new CommandsServer(s);
                // stop is true only for the shutdown command. GetFoo is answered with double its
                // Bar, so 21 gives 42, and any other command gets an error response.
                commandsServer.CommandReceived += (Command command, out bool stop) =>
                {
                    stop = command is ShutdownRenderingServerCommand;
                    if (command is GetFooCommand foo)
                        return new GetFooCommandResponse(command, foo.Bar * 2);
                    if (stop)
                        return new EmptyOkCommandResponse(command);
                    return new ErrorCommandResponse(command, new NotSupportedException("unknown command"));
                };
                commandsServer.Run();
            }, out server))
            {
                var client = new CommandsClient(stream);
                var command = new GetFooCommand(21);

                var response = (GetFooCommandResponse)client.SendCommand(command);
                Assert.Equal(42, response.Foo);
                Assert.Equal(command.Id, response.CommandId);

                // The handshake command is unknown to this handler, so its error response reaches
                // the client as a RemoteErrorException carrying the server's message.
                var error = Assert.Throws<RemoteErrorException>(() => client.SendCommand(new DoHandshakeCommand("x", new System.Collections.Generic.List<DoHandshakeCommand.MethodDescriptor>())));
                Assert.Equal("unknown command", error.InnerException.Message);

                // After the shutdown reply Run returns, and the server task must finish within
                // five seconds.
                Assert.IsType<EmptyOkCommandResponse>(client.SendCommand(new ShutdownRenderingServerCommand()));
                Assert.True(server.Wait(5000));
            }
        }

        public interface IRenderServer
        {
            int[] Resize(int[] size, int factor);
            string Echo(string text);
            void Abort(string reason);
        }

        private class RenderServer : IRenderServer
        {
            public string Aborted;
            /// <summary>
            /// Multiplies the first two entries: {320, 240} with factor 2 gives {640, 480}.
            /// </summary>
            public int[] Resize(int[] size, int factor) { return new[] { size[0] * factor, size[1] * factor }; }
            public string Echo(string text) { return "echo " + text; }
            public void Abort(string reason)
            {
                // The reason is recorded before throwing, so the test can see both the call and
                // the exception.
                Aborted = reason;
                throw new InvalidOperationException("nothing is rendering");
            }
        }

        [Fact]
        public void RemoteInvokerCallsTheServerImplementationThroughTheInterfaceProxy()
        {
            var implementation = new RenderServer();
            Task server;
            using (var stream = Connect(s =>
            {
                // Exceptions from Run are swallowed, so the task ends without fault. It is waited
                // on only after the using block has disposed the client stream.
                try { new RemoteInvokerServer<IRenderServer>(s, implementation).Run(); }
                catch (Exception) { }
            }, out server))
            {
                var proxy = new RemoteInvoker<IRenderServer>(stream).Proxy;

                Assert.Equal(new[] { 640, 480 }, proxy.Resize(new[] { 320, 240 }, 2));
                // Non-ASCII text must survive the round trip.
                Assert.Equal("echo Grüße", proxy.Echo("Grüße"));
                // The server-side exception surfaces through the proxy as a
                // TargetInvocationException whose inner exception keeps the original message.
                var error = Assert.Throws<TargetInvocationException>(() => proxy.Abort("user"));
                Assert.Equal("nothing is rendering", error.InnerException.Message);
                Assert.Equal("user", implementation.Aborted);
            }
            Assert.True(server.Wait(5000));
        }

        public interface IOtherServer
        {
            void Abort(string reason);
        }

        [Fact]
        public void HandshakeFailsWhenClientAndServerInterfacesDiffer()
        {
            Task server;
            using (var stream = Connect(s =>
            {
                try { new RemoteInvokerServer<IRenderServer>(s, new RenderServer()).Run(); }
                catch (Exception) { }
            }, out server))
            {
                // Creating the invoker performs the handshake, and it throws because IOtherServer
                // differs from the server's IRenderServer.
                Assert.Throws<RemoteErrorException>(() => new RemoteInvoker<IOtherServer>(stream));
            }
            Assert.True(server.Wait(5000));
        }
    }
}

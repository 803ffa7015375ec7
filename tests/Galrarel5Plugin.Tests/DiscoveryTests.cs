/*
 * Runs Galrarel5ApiWrapper against the TestSite server and checks both the XML tree that
 * DiscoverDescendents returns and the result of TestLogin. In the expected tree, the root's node
 * is a collection with namespace id 1153, and its children are camera nodes with id 1155, each
 * holding a camera configuration. The login tests cover a host name saved without a resolved
 * address, a name whose look-up failed once and then succeeds, and a failed login, which must
 * leave the collection without children.
 */
using System.Linq;
using Galrarel5Plugin.Enums;
using Xunit;

namespace Galrarel5Plugin.Tests
{
    public class DiscoveryTests
    {
        [Fact]
        public void DiscoverDescendentsListsTheValidCamerasWithTheirConfiguration()
        {
            var xml = new Galrarel5ApiWrapper().DiscoverDescendents(TestSite.Server());

            var collection = xml.Root.Element("node");
            Assert.Equal("1153", collection.Element("namespaceid").Value);
            // The cameras are expected in the order Lobby, Yard.
            var nodes = collection.Element("children").Elements("node").ToList();
            Assert.Equal(new[] { "Lobby", "Yard" }, nodes.Select(n => n.Element("name").Value));
            Assert.Equal("Front door", nodes[0].Element("description").Value);
            Assert.All(nodes, n => Assert.Equal("1155", n.Element("namespaceid").Value));

            var lobby = nodes[0].Element("configuration").Element("camera");
            Assert.Equal("cam-lobby", lobby.Element("deviceid").Value);
            Assert.Equal("7", lobby.Element("logicalid").Value);
            Assert.Equal("ptz-lobby", lobby.Element("ptzid").Value);
            Assert.Equal("0", lobby.Element("prerecordtime").Value);
            Assert.Equal(TestSite.Host, lobby.Element("server").Element("host").Attribute("url").Value);
            // The three capability flags are read in one assertion: every flag is true for the
            // lobby, while the yard has only isZ.
            Assert.Equal(new[] { "true", "true", "true" }, new[] { "isPt", "isZ", "isSim" }.Select(f => lobby.Element(f).Value));

            var yard = nodes[1].Element("configuration").Element("camera");
            Assert.Equal(new[] { "false", "true", "false" }, new[] { "isPt", "isZ", "isSim" }.Select(f => yard.Element(f).Value));
        }

        [Fact]
        public void AServerSavedWithoutAResolvedAddressResolvesItsHostName()
        {
            var server = TestSite.Server();
            server.HostOrIP = "localhost";
            server.IPfromHost = string.Empty;  // what a saved <iphost /> reads back as

            // Because IPfromHost is empty, TestLogin must resolve HostOrIP and store the address
            // it finds.
            Assert.Equal(ResultCode.ResultCode_Success, new Galrarel5ApiWrapper().TestLogin(server, false));
            Assert.NotEmpty(server.IPfromHost);
        }

        [Fact]
        public void AHostNameThatDidNotResolveIsResolvedAgainAtTheNextLogin()
        {
            var server = TestSite.Server();
            // A single wrapper is used for both logins, so the test shows that a failed look-up is
            // not kept and reused at the next login.
            var wrapper = new Galrarel5ApiWrapper();
            server.HostOrIP = "galrarel5-test.invalid";  // stands in for a name whose look-up fails for now
            Assert.Equal(ResultCode.ResultCode_Failure, wrapper.TestLogin(server, false));

            server.HostOrIP = "localhost";  // the look-up answers again
            Assert.Equal(ResultCode.ResultCode_Success, wrapper.TestLogin(server, false));
        }

        [Theory]
        [InlineData("wrong", "38880")]  // the server refuses the password
        [InlineData(TestSite.Password, "38881")]  // no server at that address
        public void AFailedLoginLeavesDiscoveryWithoutCameras(string password, string port)
        {
            var server = TestSite.Server(password, port);
            var wrapper = new Galrarel5ApiWrapper();

            // Discovery still runs after the failed login, and its collection node must have no
            // children element at all, rather than an empty one.
            Assert.Equal(ResultCode.ResultCode_Failure, wrapper.TestLogin(server, false));

            var collection = wrapper.DiscoverDescendents(server).Root.Element("node");
            Assert.Null(collection.Element("children"));
        }
    }
}

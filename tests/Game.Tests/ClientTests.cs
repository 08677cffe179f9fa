/*
 * Checks that a connected client returns the same BigDB, PayVault and Multiplayer object on each
 * access.
 */
using PlayerIOClient;
using Xunit;

public class ClientTests
{
	[Fact]
	public void EachModuleIsMadeOnceAndServedFromTheCache()
	{
		Client client = ServerAPI_Connection.Connect("player-c").PlayerIOClient;
		BigDB bigDB = client.BigDB;
		PayVault payVault = client.PayVault;
		Assert.Same(bigDB, client.BigDB);
		Assert.Same(payVault, client.PayVault);
		Assert.Same(client.Multiplayer, client.Multiplayer);
	}
}

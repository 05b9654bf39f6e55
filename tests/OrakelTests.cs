/*
 * Runs the server on a background thread, then checks it keeps answering after one client closes
 * at once and another resets the connection, and that a null question gets null.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace de.quaromex.mellavia.csharp2008.OrakelMaschine
{
	public class OrakelTests
	{
		[Fact]
		public void ServerBeantwortetEinenClientNachDemAnderen()
		{
			StringWriter monProtokoll = new StringWriter();
			Console.SetOut(monProtokoll);
			Thread monFaden = new Thread(new Server().runServer);
			monFaden.IsBackground = true;
			monFaden.Start();
			Verbinde().Close();
			TcpClient unAbbrecher = Verbinde();
			// Zero-timeout lingering makes closing send a reset rather than a normal shutdown.
			unAbbrecher.LingerState = new LingerOption(true, 0);
			unAbbrecher.Client.Close();
			Assert.Contains("wetter", Frage("wetter"));
			Assert.Contains("ernte", Frage("ernte"));
			Assert.Contains("port 4711", monProtokoll.ToString());
		}

		[Fact]
		public void OhneZeileKeineProphezeiung()
		{
			Assert.Null(new Orakel().FragPythia(null));
		}

		static TcpClient Verbinde()
		{
			// Retries every 100 ms while the server starts; the 51st failure propagates.
			for(int i = 0; ; i++)
			{
				try
				{
					TcpClient unClient = new TcpClient("localhost", 4711);
					unClient.ReceiveTimeout = 5000;
					return unClient;
				}
				catch(SocketException) when(i < 50)
				{
					Thread.Sleep(100);
				}
			}
		}

		static string Frage(string sUmgebungsbedingung)
		{
			TcpClient unClient = Verbinde();
			StreamWriter monEcrivain = new StreamWriter(unClient.GetStream());
			monEcrivain.WriteLine(sUmgebungsbedingung);
			monEcrivain.Flush();
			// Reads until the server closes the connection.
			return new StreamReader(unClient.GetStream()).ReadToEnd();
		}
	}
}

/*
 * Runs a TCP server on port 4711 that serves clients one at a time, reading a single line from
 * each, handing it to Orakel.FragPythia and, when the answer is not null, writing that answer
 * back. I/O errors with a single client end only that exchange, while any other exception stops
 * the server.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace de.quaromex.mellavia.csharp2008.OrakelMaschine
{
	class Program
	{
		static void Main(string[] args)
		{
			Server monServer = new Server();
			monServer.runServer();
		}
	}
	
	public class Server
	{
		public void runServer()
		{
			// Each client's line overwrites this value before it is used.
			string sUmgebungsbedingung="wetter";
			try
			{
				TcpListener monListener = new TcpListener(4711);
				monListener.Start();
				Console.WriteLine("der server wurde gestartet und hört auf port 4711...");
				Console.WriteLine("der endpunkt ist: "+ monListener.LocalEndpoint);
				
				while(true)
				{
					Console.WriteLine("warte auf verbindung eines clients...");
					TcpClient unClient = monListener.AcceptTcpClient();
					try
					{
						StreamReader monLecteur = new StreamReader(unClient.GetStream());
						// ReadLine yields null if the client closes without sending a line, and
						// that null is passed on unchanged.
						sUmgebungsbedingung = monLecteur.ReadLine();
						Console.WriteLine(sUmgebungsbedingung);
						Orakel monOrakel = new Orakel();
						string sProphezeiung = monOrakel.FragPythia(sUmgebungsbedingung);
						if(sProphezeiung != null)
						{
							Console.WriteLine(sProphezeiung);
							StreamWriter monEcrivain = new StreamWriter(unClient.GetStream());
							monEcrivain.Write(sProphezeiung);
							// Closing the writer also closes the client's network stream, which
							// ends the exchange.
							monEcrivain.Close();
						}
					}
					catch(IOException ex)
					{
						// A client that breaks off its connection ends only its own exchange.
						Console.WriteLine(ex.Message);
					}
				}
			}
			catch(Exception ex)
			{
				// Any other exception ends the loop and stops the server.
				Console.WriteLine(ex.Message);
			}
		}		
	}	
}

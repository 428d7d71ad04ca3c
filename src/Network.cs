/*
 * Runs a local-network session over Lidgren, in which this game is either the server or a client,
 * and tracks 24 player slots. Call update regularly: it drains incoming messages, and
 * updateMessage passes each one on by its type. Every data message starts with an int kind: -1
 * means the server quit, 0 assigns a slot, 1 carries the map, 2 starts the game and 3 carries the
 * parameters. When a client connects, the server answers with kinds 0, 1 and 3, in that order.
 * setServer and setClient reset the network first, and both need config, which only reset builds
 * through setConfig.
 */
using Lidgren.Network;
using Microsoft.Xna.Framework;
using System.Net;


namespace Diplomatie
{
	class Network
	{
		// Les attributs
		//=================
		private Game _G;
		private Data _D;
		/// <summary>
		/// Holds one endpoint per slot, and null means the slot is free; the local slot _Us can
		/// stay null and still counts as taken in isPlaying and getPlayerNb.
		/// </summary>
		private IPEndPoint[] _IP;
		/// <summary>
		/// Holds the local slot; it is -1 from a discovery response until readInit takes the number
		/// the server assigned.
		/// </summary>
		private int _Us;
		private NetClient _Client;
		private NetServer _Server;
		private NetPeerConfiguration config;

		// Les méthodes
		//=================
		// Constructeur
		public Network(Game G, Data D)
		{
			_G = G;
			_D = D;
			_IP = new IPEndPoint[24];
			_Us = 0;
		}

		// Réinitialisation
		public void reset(bool full)
		{
			// Before shutting down, the server broadcasts kind -1 so that clients run serverQuit.
			if(_Server != null)
			{
				NetOutgoingMessage msg = createMessage(-1);
				sendMessage(msg);
				_Server.Shutdown("bye");
				_Server = null;
			}
			if(_Client != null)
			{
				_Client.Disconnect("bye");
				_Client.Shutdown("bye");
				_Client = null;
			}
			config = null;
			setConfig();
			if(full)
			{
				// A full reset clears slots 1 to 23 only; slot 0 keeps its endpoint, whereas
				// serverQuit clears all 24.
				for(int i = 1; i < 24; i++)
				{
					_IP[i] = null;
				}
			}
		}
		// Est le joueur en ligne ?
		internal bool isPlaying(int num)
		{
			// The values -1 and 24 or more count as offline; the local slot counts as online even
			// without an endpoint.
			if(num == -1 || num >= 24)
			{
				return false;
			}
			else if(num == _Us)
			{
				return true;
			}
			else if(_IP[num] != null)
			{
				return true;
			}
			return false;
		}
		internal int getUs()
		{
			return _Us;
		}
		// Configuration des types de messages reçus
		private void setConfig()
		{
			// The game name is the Lidgren application identifier, so only peers using the same
			// name can discover or connect to each other.
			config = new NetPeerConfiguration(_G.getName());
			config.EnableMessageType(NetIncomingMessageType.WarningMessage);
			config.EnableMessageType(NetIncomingMessageType.VerboseDebugMessage);
			config.EnableMessageType(NetIncomingMessageType.ErrorMessage);
			config.EnableMessageType(NetIncomingMessageType.Error);
			config.EnableMessageType(NetIncomingMessageType.DebugMessage);
			config.EnableMessageType(NetIncomingMessageType.ConnectionApproval);
			config.EnableMessageType(NetIncomingMessageType.DiscoveryResponse);
			config.EnableMessageType(NetIncomingMessageType.DiscoveryRequest);
		}
		// Définie le jeu en mode "Serveur"
		// un peu comme un singleton
		public void setServer()
		{
			_G.getNetwork().reset(true);
			// The server listens on the fixed port 14242, which is the port setClient searches.
			config.Port = 14242;
			_Server = new NetServer(config);
			_Server.Start();
		}
		// Définie le jeu en mode "Client"
		// un peu comme un singleton
		public void setClient()
		{
			_G.getNetwork().reset(true);
			_Client = new NetClient(config);
			_Client.Start();
			// Discovery goes out on the local network; updateMessage connects to the first server
			// that responds.
			_Client.DiscoverLocalPeers(14242);
		}
		// Utilise t’on le réseau ?
		private bool useNetwork()
		{
			if(isServer() || isClient())
			{
				return true;
			}
			return false;
		}
		// Est-ce en mode "Serveur" ?
		public bool isServer()
		{
			if(_Server == null)
			{
				return false;
			}
			return true;
		}
		// Est-ce en mode "Client" ?
		public bool isClient()
		{
			if(_Client == null)
			{
				return false;
			}
			return true;
		}
		// Cherche une place libre
		private int getFreePlayer()
		{
			// Returns the lowest slot that is not the local one and has no endpoint, or -1 once
			// all 23 other slots are taken.
			for(int i = 0; i < 24; i++)
			{
				if(i != _Us)
				{
					if(_IP[i] == null)
					{
						return i;
					}
				}
			}
			return -1;
		}
		public void update()
		{
			NetIncomingMessage msg;
			if(isServer())
			{
				while((msg = _Server.ReadMessage()) != null)
				{
					updateMessage(msg);
					_Server.Recycle(msg);
				}
			}
			if(isClient())
			{
				// isClient is checked again on each pass because handling a message can reach
				// reset, which sets _Client to null; in that case the message is not recycled.
				while(isClient() && (msg = _Client.ReadMessage()) != null)
				{
					updateMessage(msg);
					if(isClient())
					{
						_Client.Recycle(msg);
					}
				}
			}
		}
		private void updateMessage(NetIncomingMessage msg)
		{
			switch(msg.MessageType)
			{
			case NetIncomingMessageType.StatusChanged:
				changeStatus(msg);
				break;
			case NetIncomingMessageType.Data:
				readMessage(msg);
				break;
			case NetIncomingMessageType.DiscoveryRequest:
				// The server answers discovery only while it is in a menu, and it sends its game
				// name.
				if(isServer() && _G.getMenu().inMenu())
				{
					NetOutgoingMessage response = _Server.CreateMessage();
					response.Write(_G.getName());
					_Server.SendDiscoveryResponse(response, msg.SenderEndPoint);
				}
				break;
			case NetIncomingMessageType.DiscoveryResponse:
				if(isClient())
				{
					// Setting -1 lets readInit accept the slot number from the server's next
					// kind-0 message.
					_Us = -1;
					_Client.Connect(msg.SenderEndPoint);
					_D.resetWorld(4);
				}
				break;
			case NetIncomingMessageType.ErrorMessage:
				break;
			case NetIncomingMessageType.WarningMessage:
				break;
			case NetIncomingMessageType.VerboseDebugMessage:
				break;
			}
		}
		private void changeStatus(NetIncomingMessage msg)
		{
			// The first byte of a status message is the new connection status.
			switch(msg.ReadByte())
			{
			case (byte)NetConnectionStatus.Connected:
				if(isServer())
				{
					// The new client is given a slot, and then the map and parameters are
					// broadcast to everyone.
					sendInit(msg.SenderEndPoint);
					sendMap();
					sendParam();
				}
				break;
			case (byte)NetConnectionStatus.Disconnected:
				if(isServer()) // seulement le serveur
				{
					deletePlayer(msg.SenderEndPoint);
					sendParam();
				}
				else if(_G.getMenu().inMenu()) // dans un menu
				{
					_G.getMenu().setPage(1); // Menu multijoueurs
					reset(true); // fin du réseau
					_Us = 0;
				}
				else
				{
					serverQuit(); // en partie donc serveur quitté
				}
				break;
			case (byte)NetConnectionStatus.RespondedAwaitingApproval:
				// A connection is approved while the occupied slots, the local one included,
				// number fewer than the player count in data.
				if(getPlayerNb() < _D.getPlayer().getNb())
				{
					msg.SenderConnection.Approve();
				}
				else
				{
					msg.SenderConnection.Deny();
				}
				break;
			case (byte)NetConnectionStatus.None:
				break;
			case (byte)NetConnectionStatus.ReceivedInitiation:
				break;
			default:
				break;
			}
		}

		// Envoie un message
		protected void sendMessage(NetOutgoingMessage msg)
		{
			if(isServer())
			{
				// Both sides use reliable ordered delivery, so the map arrives before the
				// parameters sent after it.
				_Server.SendToAll(msg, NetDeliveryMethod.ReliableOrdered);
			}
			if(isClient())
			{
				_Client.SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
			}
		}
		// Crée un nouveau message
		protected NetOutgoingMessage createMessage(int kind)
		{
			// Precondition: a server or a client must exist, otherwise msg stays null.
			NetOutgoingMessage msg = null;
			if(isServer())
			{
				msg = _Server.CreateMessage();
			}
			if(isClient())
			{
				msg = _Client.CreateMessage();
			}
			// The kind comes first so that readMessage can branch on it.
			msg.Write(kind);
			return msg;
		}
		// Lit le message et exécute l'action
		public virtual int readMessage(NetIncomingMessage msg)
		{
			// Les reçus sont dans les fonctions
			int kind = msg.ReadInt32();
			// Returning kind lets an override call this method and then handle kinds above 3
			// itself.
			if(kind == -1) // Le serveur a quitté
			{
				serverQuit();
			}
			if(kind == 0) // Numéro de joueur
			{
				readInit(msg);
			}
			if(kind == 1) // La carte
			{
				readMap(msg);
			}
			if(kind == 2) // Commencer la partie
			{
				readStart(msg);
			}
			if(kind == 3) // Paramètres de la partie
			{
				readParam(msg);
			}
			return kind;
		}
		// Le serveur a quitté
		private void serverQuit()
		{
			for(int i = 0; i < 24; i++)
			{
				_IP[i] = null;
			}
			reset(false);
		}
		// Demande d'initialisation
		public void sendInit(IPEndPoint IP)
		{
			// The server picks a free slot and records the endpoint there; a client sends its own
			// slot instead, as setUs does. Because the server broadcasts, every client receives
			// the number, but only one whose _Us is still -1 adopts it.
			if(_G.getMenu().inMenu())
			{
				NetOutgoingMessage msg = createMessage(0);
				int num;
				if(isServer())
				{
					num = getFreePlayer();
					_IP[num] = IP;
				}
				else
				{
					num = _Us;
				}
				msg.Write(num);
				sendMessage(msg);
			}
		}
		private void readInit(NetIncomingMessage msg)
		{
			if(_Us == -1)
			{
				_Us = msg.ReadInt32();
			}
			else if(isServer())
			{
				// A client asks for slot num: its endpoint is removed from any slot that matches
				// it as a string, it is stored in the new slot, and the parameters are broadcast
				// again.
				int num = msg.ReadInt32();
				if(num < 0 || num >= _IP.Length)
				{
					return;
				}
				IPEndPoint IP = msg.SenderEndPoint;
				for(int id = 0; id < 24; id++)
				{
					if(_IP[id] != null)
					{
						if(_IP[id].ToString() == IP.ToString())
						{
							_IP[id] = null;
						}
					}
				}
				_IP[num] = IP;
				sendParam();
			}
		}
		// Envoie l'état de la carte
		public void sendMap()
		{
			// The layout is width, then height, then for each cell, with X outer and Y inner, its
			// ground, deco and owner, and finally the player count; readMap reads in exactly this
			// order.
			NetOutgoingMessage msg = createMessage(1);
			Point size = _D.getMap().getSize();
			msg.Write(size.X);
			msg.Write(size.Y);
			for(int X = 0; X < size.X; X++)
			{
				for(int Y = 0; Y < size.Y; Y++)
				{
					Point pos = new Point(X, Y);
					msg.Write(_D.getMap().getGround(pos));
					msg.Write(_D.getMap().getDeco(pos));
					msg.Write(_D.getMap().getOwner(pos));
				}
			}
			msg.Write(_D.getPlayer().getNb());
			sendMessage(msg);
		}
		protected virtual void readMap(NetIncomingMessage msg)
		{
			// Any change to the order in sendMap has to be mirrored here.
			Point size = new Point(msg.ReadInt32(), msg.ReadInt32());
			_D.getMap().setSize(size);
			_D.reset();
			for(int X = 0; X < size.X; X++)
			{
				for(int Y = 0; Y < size.Y; Y++)
				{
					Point pos = new Point(X, Y);
					_D.getMap().setGround(pos, msg.ReadInt32());
					_D.getMap().setDeco(pos, msg.ReadInt32());
					_D.getMap().setOwner(pos, msg.ReadInt32());
				}
			}
			_D.getPlayer().setNb(msg.ReadInt32());
		}
		// Lance le jeu
		public void sendStart()
		{
			NetOutgoingMessage msg = createMessage(2);
			sendMessage(msg);
		}
		private void readStart(NetIncomingMessage msg)
		{
			_D.launchGame();
		}
		// Envoie les paramètres de la partie
		public void sendParam()
		{
			NetOutgoingMessage msg = createMessage(3);
			// The layout is the AI level, six team values, the player count, and then 24 ints: -1
			// for an empty slot other than the local one, 0 otherwise. For example, a server in
			// slot 0 with a client in slot 3 writes 0 at slots 0 and 3 and -1 everywhere else.
			msg.Write(_D.getAILevel());
			for(int i = 0; i < 6; i++)
			{
				msg.Write(_D.getPlayer().getTeam(i));
			}
			msg.Write(getPlayerNb());
			for(int i = 0; i < 24; i++)
			{
				if(_IP[i] == null)
				{
					if(i != _Us)
					{
						msg.Write(-1);
					}
					else
					{
						msg.Write(0);
					}
				}
				else
				{
					msg.Write(0);
				}
			}
			sendMessage(msg);
		}
		private void readParam(NetIncomingMessage msg)
		{
			_D.setAILevel(msg.ReadInt32());
			for(int i = 0; i < 6; i++)
			{
				_D.getPlayer().setTeam(i, msg.ReadInt32());
			}
			// The player count is discarded because getPlayerNb works it out from _IP.
			msg.ReadInt32();
			for(int i = 0; i < 24; i++)
			{
				int ip = msg.ReadInt32();
				if(ip == -1)
				{
					_IP[i] = null;
				}
				else
				{
					// Any value other than -1 gives an endpoint built from that number on port
					// 7777, which only marks the slot as taken; no real addresses are sent.
					_IP[i] = new IPEndPoint(ip, 7777);
				}
			}
		}
		// Supprimer le joueur
		private void deletePlayer(IPEndPoint IP)
		{
			for(int i = 0; i < 24; i++)
			{
				// The argument is the one calling Equals, so null slots compare cleanly, and every
				// matching slot is cleared.
				if(IP.Equals(_IP[i]))
				{
					_IP[i] = null;
				}
			}
		}
		// Nombre de joueurs
		public int getPlayerNb()
		{
			int nb = 0;
			// Serveur virtuellement
			for(int i = 0; i < 24; i++)
			{
				// For example, with _Us = 0 and endpoints in slots 3 and 5, nb is 3.
				if(_IP[i] != null || i == _Us)
				{
					nb++;
				}
			}
			return nb;
		}
		/// <summary>
		/// These do nothing here; they are virtual so that a subclass can handle treaty and
		/// interaction messages.
		/// </summary>
		public virtual void writeTreaty(int player, int player2, int treaty)
		{
		}
		protected virtual void readTreaty(NetIncomingMessage msg)
		{
		}
		internal virtual void readInteract(NetIncomingMessage msg)
		{
		}
		internal virtual void sendInteract(int player, Point pos, int action, int kind)
		{
		}
		// La place du joueur est-elle libre ?
		internal bool isPlayerFree(int num)
		{
			// Precondition: num must be 0 to 23, since it is not checked.
			if(_IP[num] == null)
			{
				return true;
			}
			return false;
		}
		// Changer la place que l'on possède
		internal void setUs(int val)
		{
			// This moves the local player to slot val and clears the old slot. A client tells the
			// server through sendInit (whose argument is unused on that path) and carries its
			// endpoint to the new slot; the server only broadcasts the updated parameters.
			IPEndPoint ip = _IP[_Us];
			_IP[_Us] = null;
			_Us = val;
			if(isClient())
			{
				sendInit(null);
				_IP[val] = ip;
			}
			if(isServer())
			{
				sendParam();
			}
		}
	}
}

/*
 * Draws an immediate-mode GUI panel for Unity's legacy networking. While disconnected it offers
 * Connect (to the IP and port typed in the text fields), Start Server and Back. Once connected it
 * shows the local address and a Disconnect button. The network callbacks look up the
 * BlueToothEntry on "BlueTooth(Clone)" and report the connection role to it: 0 on a client that
 * reached a server, 1 on the server when a player joins.
 */
using UnityEngine;
using System;

public class BlueToothTest : MonoBehaviour 
{
    private bool           useNAT = false; 
    private BlueToothEntry _BlueToothEntry;
    private MultiPlayerController _multiPlayerController;
    
    private string remoteIP   = "192.168.1.136"; 
    private int    remotePort = 25000;  
    private int    listenPort = 25000;
    
    void start()
    {
        GameObject goEngine = GameObject.Find("_GameEngine");
        _multiPlayerController = goEngine.GetComponent( typeof( MultiPlayerController ) ) as MultiPlayerController;
    }
     
    void OnGUI() { 
        if (Network.peerType == NetworkPeerType.Disconnected) { 
            
            if (GUI.Button (new Rect(10, 10, 100, 30), "Connect"))  
            { 
                Network.useNat = useNAT;
                Network.Connect(remoteIP, remotePort); 
            } 
            
            if (GUI.Button (new Rect(10, 50, 100, 30), "Start Server"))  
            { 
                Network.useNat = useNAT;
                // The server accepts up to 32 connections on listenPort, with the NAT setting
                // copied just before the call.
                Network.InitializeServer(32, listenPort); 
            } 

            if (GUI.Button (new Rect(200, 50, 100, 30), "Back"))  
            { 
                GameObject goEngine = GameObject.Find("_GameEngine");
                _multiPlayerController = goEngine.GetComponent( typeof( MultiPlayerController ) ) as MultiPlayerController;
                
                // Control returns to the "main" menu before this panel's object is destroyed, so
                // the menu switch happens while the panel still exists.
                _multiPlayerController.MenuSwitcher("main");

                Destroy( this.gameObject );
            }                        
        
            remoteIP = GUI.TextField (new Rect(120,10,100,20), remoteIP); 
            // TryParse writes into remotePort even on failure, so typing "25a" sets it to 0 and
            // the field shows "0" on the next frame.
            int.TryParse(GUI.TextField (new Rect(230,10,40,20), remotePort.ToString()), out remotePort); 
        } else { 
            string ipAddress = Network.player.ipAddress;
            string port = Network.player.port.ToString();
            GUI.Label(new Rect(140, 20, 250, 40), "IP Address : "+ipAddress+":"+port);
            
            if (GUI.Button (new Rect(10, 10, 100, 50), "Disconnect"))  
            {                
                BlueToothEntry blueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent( typeof( BlueToothEntry ) ) as BlueToothEntry;
                // BlueToothEntry is notified before Network.Disconnect, which waits up to 200 ms
                // to send the disconnect notice.
                blueToothEntry.OnBluetoothDisconnected();
                
                Network.Disconnect(200);  
            }
        } 
     }
     
     
     void OnConnectedToServer()  
     {
         Debug.Log( "-------------- OnConnectedToServer ---------------------------------------------------------"	);  
         _BlueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent( typeof( BlueToothEntry ) ) as BlueToothEntry;
         _BlueToothEntry.localOnBluetoothConnected( 0 );
     }
     
     void OnPlayerConnected()
     {
         Debug.Log( "-------------- OnPlayerConnected ---------------------------------------------------------"	);  
         _BlueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent( typeof( BlueToothEntry ) ) as BlueToothEntry;
         // Runs on the server for every joining player, so the role report repeats for each
         // connection.
         _BlueToothEntry.localOnBluetoothConnected( 1 );
     }
}

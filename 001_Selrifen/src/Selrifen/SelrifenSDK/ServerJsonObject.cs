/*
 * Holds one server-list entry as strings, filled by mapping a JSON array.
 */
using UnityEngine;

namespace Selrifen.SelrifenSDK
{
    public class ServerJsonObject {

    	public string ip;
    	public string port;
    	public string serverId;
    	public string serverName;
    	public string status;

    }
}

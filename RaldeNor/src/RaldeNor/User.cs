/*
 * Value type holding name, sessionid, ip, iswhere and two times for one user.
 */
using System;

namespace RaldeNor
{
	public struct User 
	{
		public string name;
		public DateTime lasttime;
		public DateTime curtime;
		public string sessionid;
		public string ip;
		public string iswhere;
	};
}

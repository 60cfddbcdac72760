using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace NetSetting
{
	/// <summary>
	/// 网卡成员结构
	/// </summary>
	public class strcNetCard
	{
		public string Name;  //名称
		public string Description; //描述
		public string Type;		//类型描述
		public string Speed;	//速度描述
		public string MAC;	//mac地址  
		public string IP;		//IP地址
		public OperationalStatus Status;  //运行状态
		public bool IsReceiveOnly;	//只是接收
		public string IPv4Mask;  //IP子网掩码
		public string SubNet;   //子网网段

	   //构造
	   public strcNetCard()
	   {
		   // Text fields start empty rather than null, so unset fields can be read without null
		   // checks.
		   Name  = "";
		   Description  = "";
		   Type  = "";
		   Speed  = "";
		   MAC  = "";
		   IP = "";
		   Status  = OperationalStatus.Unknown;
		   IsReceiveOnly  = false;
		   IPv4Mask  = "";
		   SubNet  = "";
	   }
	}


	
}

/*
 * Enumerations of operating system, version and device target, each numbered in the same hundreds
 * block per OS (Android 200s, iOS 300s), and the Platform record combining them.
 */
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public enum OS
	{
		Unknown = 0,
		All = 1,
		Android = 200,
		iOS = 300
	}

	[DataContract]
	public enum Version
	{
		Unknown = 0,
		All = 1,
		//- Android
		GingerBread2_3 = 200,
		Honeycomb3_0 = 201,
		Honeycomb3_1 = 202,
		Honeycomb3_2 = 203,
		IceCreamSandwich4_0 = 204,
		//- iOS
		iOS4_0 = 300,
		iOS4_1 = 301,
		iOS4_2 = 302,
		iOS4_3 = 303,
		iOS5_0 = 304
	}

	[DataContract]
	public enum Target
	{
		Unknown = 0,
		All = 1,
		//- Android
		Android_Phone = 200,
		Android_Tablet = 201,
		//- iOS
		iPhone = 300,
		iPad = 301
	}

	[DataContract]
	public class Platform
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public OS OS { get; set; }

		[DataMember]
		public Version Version { get; set; }

		[DataMember]
		public Target Target { get; set; }

		/// <summary>
		/// Defaults to ID -1 and All everywhere; the serializer does not run constructors, so a
		/// deserialized Platform keeps zero (Unknown) for absent fields.
		/// </summary>
		public Platform ( )
		{
			ID = -1;
			OS = OS.All;
			Version = Version.All;
			Target = Target.All;
		}

		public Platform ( OS os, Version version, Target target )
		{
			OS = os;
			Version = version;
			Target = target;
		}


	}
}

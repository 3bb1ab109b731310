/*
 * Registers an empty package list with TypeManager, and resolves a Java type name to a managed
 * Type through a mapping array, or null.
 */
using System;
using Java.Interop;


namespace Java.Interop {

	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string [0],
					new Converter<string, Type> [0]);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			string r = TypeManager.LookupTypeMapping (mappings, javaType);
			if (r == null)
				return null;
			return Type.GetType (r);
		}
	}
}

/*
 * Declares an empty internal class with only a parameterless constructor.
 */
using System.Security.Cryptography.X509Certificates;
using TELTATRO.Common.Tenancy;
using Newtonsoft.Json;

namespace TELTATRO.Tenancy.Core
{
	class AboutMe
	{
		public AboutMe()
		{
		}
	}
}

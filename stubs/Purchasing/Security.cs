// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security) and the generated GooglePlayTangle/AppleTangle:
// no key is held, and the validator refuses every receipt.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message)
		{
		}
	}

	public interface IPurchaseReceipt
	{
		string transactionID { get; }
		string productID { get; }
		DateTime purchaseDate { get; }
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("Receipt refused: no store key to validate it with");
		}
	}

	public class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}
}

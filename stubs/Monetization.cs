// Stand-in for the payment plug-in's message types that MonetizationListener and MonetizationPlugin name: called members only.
// A purchase message is Base64 of the UTF-8 text "code|paymentMethod|metaInfo".
using System;
using System.Text;

public class PurchaseEventArgs : EventArgs {
	public string Code;
	public string PaymentMethod;
	public string MetaInfo;
}

public class LogEventArgs : EventArgs {
	public string Message;

	public LogEventArgs(string message) {
		Message = message;
	}
}

public class Base64Converter {
	public static PurchaseEventArgs GetPurchaseEventArgsFromString(string message) {
		string text = message ?? string.Empty;
		try {
			text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
		}
		catch (FormatException) {
		}
		string[] parts = text.Split(new char[] { '|' }, 3);
		PurchaseEventArgs args = new PurchaseEventArgs();
		args.Code = parts[0];
		args.PaymentMethod = parts.Length > 1 ? parts[1] : string.Empty;
		args.MetaInfo = parts.Length > 2 ? parts[2] : string.Empty;
		return args;
	}
}

public class Tariff {
}

public class TransactionInfo {
}

using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorrazo.FraudEngine.Interfaces']/interface[@name='iOnEmailResult']"
	[Register ("com/dorrazo/FraudEngine/Interfaces/iOnEmailResult", "", "Com.Dorrazo.FraudEngine.Interfaces.IOnEmailResultInvoker")]
	public interface IOnEmailResult : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Interfaces']/interface[@name='iOnEmailResult']/method[@name='onResult' and count(parameter)=1 and parameter[1][@type='com.dorrazo.FraudEngine.Results.EmailResult']]"
		[Register ("onResult", "(Lcom/dorrazo/FraudEngine/Results/EmailResult;)V", "GetOnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_Handler:Com.Dorrazo.FraudEngine.Interfaces.IOnEmailResultInvoker, ElsaNo")]
		void OnResult (global::Com.Dorrazo.FraudEngine.Results.EmailResult p0);

	}
}

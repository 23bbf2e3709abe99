using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorrazo.FraudEngine.Interfaces']/interface[@name='iOnProxyResult']"
	[Register ("com/dorrazo/FraudEngine/Interfaces/iOnProxyResult", "", "Com.Dorrazo.FraudEngine.Interfaces.IOnProxyResultInvoker")]
	public interface IOnProxyResult : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Interfaces']/interface[@name='iOnProxyResult']/method[@name='onResult' and count(parameter)=1 and parameter[1][@type='com.dorrazo.FraudEngine.Results.ProxyResult']]"
		[Register ("onResult", "(Lcom/dorrazo/FraudEngine/Results/ProxyResult;)V", "GetOnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_Handler:Com.Dorrazo.FraudEngine.Interfaces.IOnProxyResultInvoker, ElsaNo")]
		void OnResult (global::Com.Dorrazo.FraudEngine.Results.ProxyResult p0);

	}
}

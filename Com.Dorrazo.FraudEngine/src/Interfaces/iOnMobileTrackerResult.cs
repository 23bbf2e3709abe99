using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorrazo.FraudEngine.Interfaces']/interface[@name='iOnMobileTrackerResult']"
	[Register ("com/dorrazo/FraudEngine/Interfaces/iOnMobileTrackerResult", "", "Com.Dorrazo.FraudEngine.Interfaces.IOnMobileTrackerResultInvoker")]
	public interface IOnMobileTrackerResult : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Interfaces']/interface[@name='iOnMobileTrackerResult']/method[@name='onResult' and count(parameter)=1 and parameter[1][@type='com.dorrazo.FraudEngine.Results.MobileTrackerResult']]"
		[Register ("onResult", "(Lcom/dorrazo/FraudEngine/Results/MobileTrackerResult;)V", "GetOnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_Handler:Com.Dorrazo.FraudEngine.Interfaces.IOnMobileTrackerResultInvoker, ElsaNo")]
		void OnResult (global::Com.Dorrazo.FraudEngine.Results.MobileTrackerResult p0);

	}
}

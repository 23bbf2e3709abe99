/*
 * Declares, for .NET code, the listener that a Java Bluetooth LE manager calls back into, so a
 * managed class can follow a device from search through connection, readiness and disconnection
 * and receive what it sends. Its 23 callbacks all return void and fall into groups. These are
 * search start and stop; connect and disconnect steps, with link loss and service discovery; GATT
 * characteristic writes and notifications; and raw byte payloads, namely card status with a
 * presence flag, APDU and ATR replies and parameters. The rest are battery and MTU integers,
 * flashing start and stop variants, and errors carrying a device, a message and an integer code.
 * No order among these callbacks is declared here.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Ble.Callback {
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/ble/callback/BleManagerCallback", "", "Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker")]
	public interface IBleManagerCallback : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onBatteryValueReceived' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onBatteryValueReceived", "(I)V", "GetOnBatteryValueReceived_IHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnBatteryValueReceived (int value);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onCardStatusChanged' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='boolean']]"
		[Register ("onCardStatusChanged", "([BZ)V", "GetOnCardStatusChanged_arrayBZHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnCardStatusChanged (byte[] value, bool isPresent);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onCharacteristicNotified' and count(parameter)=2 and parameter[1][@type='android.bluetooth.BluetoothGatt'] and parameter[2][@type='android.bluetooth.BluetoothGattCharacteristic']]"
		[Register ("onCharacteristicNotified", "(Landroid/bluetooth/BluetoothGatt;Landroid/bluetooth/BluetoothGattCharacteristic;)V", "GetOnCharacteristicNotified_Landroid_bluetooth_BluetoothGatt_Landroid_bluetooth_BluetoothGattCharacteristic_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnCharacteristicNotified (global::Android.Bluetooth.BluetoothGatt gatt, global::Android.Bluetooth.BluetoothGattCharacteristic characteristic);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onCharacteristicWrite' and count(parameter)=2 and parameter[1][@type='android.bluetooth.BluetoothGatt'] and parameter[2][@type='android.bluetooth.BluetoothGattCharacteristic']]"
		[Register ("onCharacteristicWrite", "(Landroid/bluetooth/BluetoothGatt;Landroid/bluetooth/BluetoothGattCharacteristic;)V", "GetOnCharacteristicWrite_Landroid_bluetooth_BluetoothGatt_Landroid_bluetooth_BluetoothGattCharacteristic_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnCharacteristicWrite (global::Android.Bluetooth.BluetoothGatt gatt, global::Android.Bluetooth.BluetoothGattCharacteristic characteristic);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onDeviceConnected' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[Register ("onDeviceConnected", "(Landroid/bluetooth/BluetoothDevice;)V", "GetOnDeviceConnected_Landroid_bluetooth_BluetoothDevice_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnDeviceConnected (global::Android.Bluetooth.BluetoothDevice device);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onDeviceConnecting' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[Register ("onDeviceConnecting", "(Landroid/bluetooth/BluetoothDevice;)V", "GetOnDeviceConnecting_Landroid_bluetooth_BluetoothDevice_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnDeviceConnecting (global::Android.Bluetooth.BluetoothDevice device);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onDeviceDisconnected' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[Register ("onDeviceDisconnected", "(Landroid/bluetooth/BluetoothDevice;)V", "GetOnDeviceDisconnected_Landroid_bluetooth_BluetoothDevice_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnDeviceDisconnected (global::Android.Bluetooth.BluetoothDevice device);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onDeviceDisconnecting' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[Register ("onDeviceDisconnecting", "(Landroid/bluetooth/BluetoothDevice;)V", "GetOnDeviceDisconnecting_Landroid_bluetooth_BluetoothDevice_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnDeviceDisconnecting (global::Android.Bluetooth.BluetoothDevice device);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onDeviceReady' and count(parameter)=0]"
		[Register ("onDeviceReady", "()V", "GetOnDeviceReadyHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnDeviceReady ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onDeviceSearching' and count(parameter)=0]"
		[Register ("onDeviceSearching", "()V", "GetOnDeviceSearchingHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnDeviceSearching ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onDeviceStopSearching' and count(parameter)=0]"
		[Register ("onDeviceStopSearching", "()V", "GetOnDeviceStopSearchingHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnDeviceStopSearching ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onError' and count(parameter)=3 and parameter[1][@type='android.bluetooth.BluetoothDevice'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("onError", "(Landroid/bluetooth/BluetoothDevice;Ljava/lang/String;I)V", "GetOnError_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_IHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnError (global::Android.Bluetooth.BluetoothDevice device, string message, int errorCode);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onLinkLossOccurred' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[Register ("onLinkLossOccurred", "(Landroid/bluetooth/BluetoothDevice;)V", "GetOnLinkLossOccurred_Landroid_bluetooth_BluetoothDevice_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnLinkLossOccurred (global::Android.Bluetooth.BluetoothDevice device);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onMtuChanged' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onMtuChanged", "(I)V", "GetOnMtuChanged_IHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnMtuChanged (int mtu);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onParametersResponse' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("onParametersResponse", "([B)V", "GetOnParametersResponse_arrayBHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnParametersResponse (byte[] value);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onReceivedAPDUResponse' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("onReceivedAPDUResponse", "([B)V", "GetOnReceivedAPDUResponse_arrayBHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnReceivedAPDUResponse (byte[] value);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onReceivedATRResponse' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("onReceivedATRResponse", "([B)V", "GetOnReceivedATRResponse_arrayBHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnReceivedATRResponse (byte[] value);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onServicesDiscovered' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[Register ("onServicesDiscovered", "(Landroid/bluetooth/BluetoothDevice;)V", "GetOnServicesDiscovered_Landroid_bluetooth_BluetoothDevice_Handler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnServicesDiscovered (global::Android.Bluetooth.BluetoothDevice device);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onStartFlashing' and count(parameter)=0]"
		[Register ("onStartFlashing", "()V", "GetOnStartFlashingHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnStartFlashing ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onStartFlashingWithDelay' and count(parameter)=0]"
		[Register ("onStartFlashingWithDelay", "()V", "GetOnStartFlashingWithDelayHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnStartFlashingWithDelay ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onStopBeforeFinishFlashing' and count(parameter)=0]"
		[Register ("onStopBeforeFinishFlashing", "()V", "GetOnStopBeforeFinishFlashingHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnStopBeforeFinishFlashing ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onStopFlashing' and count(parameter)=0]"
		[Register ("onStopFlashing", "()V", "GetOnStopFlashingHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnStopFlashing ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.ble.callback']/interface[@name='BleManagerCallback']/method[@name='onStopFlashingWithDelay' and count(parameter)=0]"
		[Register ("onStopFlashingWithDelay", "()V", "GetOnStopFlashingWithDelayHandler:Com.Lorbevel.Documentreader.Api.Ble.Callback.IBleManagerCallbackInvoker, DocReaderApi.Droid")]
		void OnStopFlashingWithDelay ();

	}
}

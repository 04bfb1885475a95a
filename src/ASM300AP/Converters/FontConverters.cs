/*
 * WPF binding converters that turn view-model values into display values: a bool into a font
 * weight or a grid length, an equipment setting type into its label, a bool plus optional texts
 * into an ON/OFF string, and an int into text that hides zero. Each converter keeps no state and
 * works alone. Only NoZeroConverter converts back; the others return null from ConvertBack.
 * VirtualConverter works differently: it takes a TreeView and climbs its logical parents until it
 * meets a known content or search part. It then reads a per-tree virtualization switch from
 * ConstantManager, falling back to a global key and then to true.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using DeviceEditorDataModel = Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Converters
{
	/// <summary>
	/// Maps true to bold and false to regular weight. The bool is unboxed directly, so a null or
	/// non-bool value throws instead of falling back to regular.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(FontWeights))]
    public class BoldConverter : IValueConverter
    {
		#region IValueConverter メンバ

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ((bool)value == true)
			{
				return FontWeights.Bold;
			}
			else
			{
				return FontWeights.Regular;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
		#endregion

	}

	/// <summary>
	/// 機器タイプコンバータ
	/// </summary>
	[ValueConversion(typeof(string), typeof(DeviceEditorDataModel.EquipmentSettingType))]
	public class EquipmentTypeConverter : IValueConverter
	{
		#region IValueConverter メンバ

		/// <summary>
		/// Convert
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value is unboxed as EquipmentSettingType. Any value outside the listed cases
			// yields an empty string, so the bound text shows nothing.
			switch ((DeviceEditorDataModel.EquipmentSettingType)value)
			{
				case DeviceEditorDataModel.EquipmentSettingType.CAMERA:	//カメラ
					return SettingResource.EQUIPMENT_DIV_CAMERA;

				case DeviceEditorDataModel.EquipmentSettingType.DECODER:	//デコーダ
					return SettingResource.EQUIPMENT_DIV_DECODER;

				case DeviceEditorDataModel.EquipmentSettingType.ENCODER:	//エンコーダ
					return SettingResource.EQUIPMENT_DIV_ENCODER;

				case DeviceEditorDataModel.EquipmentSettingType.MIC:	//MIC
					return SettingResource.EQUIPMENT_DIV_MIC;

				// RECORDER and SLAVE share one label, so both show the recorder text.
				case DeviceEditorDataModel.EquipmentSettingType.RECORDER:	//レコーダ
				case DeviceEditorDataModel.EquipmentSettingType.SLAVE:      //SLAVE
					return SettingResource.EQUIPMENT_DIV_RECORDER;

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// ConvertBack
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
		#endregion
	}

	/// <summary>
	/// 仮想化有無コンバータ
	/// </summary>
	[ValueConversion(typeof(object), typeof(bool))]
	public class VirtualConverter : IValueConverter
	{
		#region IValueConverter メンバ

		/// <summary>
		/// Convert
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A value that is not a TreeView becomes null, and GetVirtualizable then returns only
			// the global setting, or true if that key is absent.
			TreeView tree = value as TreeView;
			// The tree is passed both as the starting element and as the tree to identify. A
			// TreeView itself matches none of the container types, so the search begins by
			// climbing to its parent.
			bool isVirtualizing = this.GetVirtualizable(tree, tree);//初期値

			APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "IsVirtualizing=" + isVirtualizing.ToString());

			return isVirtualizing;
		}

		/// <summary>
		/// ConvertBack
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
		#endregion

		/// <summary>
		/// 仮想化可能かを取得
		/// </summary>
		/// <param name="fe"></param>
		/// <param name="tree"></param>
		/// <returns></returns>
		private bool GetVirtualizable(FrameworkElement fe,TreeView tree)
		{
			//初期値
			bool isVirtualizing = true;

			//ConstantManagerに値があるなら、それを優先し設定
			if (ConstantManager.Instance.CheckKey("Virtualizing_OtherTree") == true)
			{
				// Any non-zero value enables virtualization and zero disables it; this global
				// value applies to trees without a key of their own. Example:
				// Virtualizing_OtherTree=0 with Virtualizing_Ope_GroupTree=1 turns virtualization
				// off everywhere except the operation group tree.
				isVirtualizing = (ConstantManager.Instance.GetAsInt("Virtualizing_OtherTree") == 0) ? false : true;
			}

			// A null element ends the climb. That happens when the tree is null, or when Parent is
			// null or not a FrameworkElement before a known container is met; the global or
			// default value is then returned.
			if (fe != null)
			{
				//ツリーごとに仮想化有無を判定する
				string key = string.Empty;
				// Types are compared exactly, so a subclass of one of these containers is not
				// recognised and the search moves on to its parent.
				Type type = fe.GetType();
				// Once a known container is found the climb stops, even if the tree is not one of
				// its listed trees. In that case key stays empty and the global or default value
				// is kept.
				if (type == typeof(OperationContent))
				{
					OperationContent conote = fe as OperationContent;
					if (conote.DeviceTreeView == tree)
					{
						key = "Virtualizing_Ope_DeviceTree";
					}
					else if (conote.GroupTreeView == tree)
					{
						key = "Virtualizing_Ope_GroupTree";
					}
					else if (conote.SequenceTreeView == tree)
					{
						key = "Virtualizing_Ope_SequenceTree";
					}
					else if (conote.DownloadTreeView == tree)
					{
						key = "Virtualizing_Ope_DownloadTree";
					}
				}
				else if (type == typeof(MapContent))
				{
					MapContent conote = fe as MapContent;
					if (conote.MapTreeView == tree)
					{
						key = "Virtualizing_Map_MapTree";
					}
				}
                else if (type == typeof(RECEventSearchPart))
                {
                    RECEventSearchPart part = fe as RECEventSearchPart;
                    if (part.recEventTreeView == tree)
                    {
                        key = "Virtualizing_Sea_EventTree";
                    }
                }
                else if (type == typeof(VMDSearchPart))
                {
                    VMDSearchPart part = fe as VMDSearchPart;
                    if (part.vmdTreeView == tree)
                    {
                        key = "Virtualizing_Sea_VmdtTree";
                    }
                }
                else if (type == typeof(ThumbnailSearchPart))
                {
                    ThumbnailSearchPart part = fe as ThumbnailSearchPart;
                    if (part.DeviceTreeView == tree)
                    {
                        key = "Virtualizing_Sea_ThumbnailTree";
                    }
                }
				else
				{
					//親を再帰的に再検索
					isVirtualizing = this.GetVirtualizable(fe.Parent as FrameworkElement, tree);
				}

				// The per-tree key overrides the value found so far only when ConstantManager
				// holds it; otherwise the global or default value stands. Either way the chosen
				// key and result are logged.
				if (string.IsNullOrEmpty(key) != true)
				{
					if (ConstantManager.Instance.CheckKey(key) == true)
					{
						isVirtualizing = (ConstantManager.Instance.GetAsInt(key) == 0) ? false : true;
					}

					APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, key + " : " + isVirtualizing.ToString());
				}
			}

			// Each recursive call re-reads the global key, but the result from the level that
			// found a container is passed back unchanged through every caller.
			return isVirtualizing;
		}
	}

	/// <summary>
	/// ON/OFFコンバータ
	/// </summary>
	[ValueConversion(typeof(bool), typeof(string))]
	public class SwitchConverter : System.Windows.Data.IMultiValueConverter
	{
		#region IMultiValueConverter メンバ
		/// <summary>
		/// ON/OFFコンバータ
		/// </summary>
		/// <param name="values"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// values must hold at least three entries in this order: the bool state, the ON text,
			// the OFF text. A shorter array or a null state throws.
			bool setting = (bool)values[0];
			string onStr = (string)values[1];
			string offStr = (string)values[2];

			if (setting == true)
			{
				// A null or empty custom text falls back to the shared default. For example,
				// {true, "", "Stop"} gives the default ON text and {false, "", "Stop"} gives
				// "Stop".
				if (string.IsNullOrEmpty(onStr) == true)
				{
					return Resources.COMMON_0003;//デフォルトON
				}
				else
				{
					return onStr;
				}
			}
			else
			{
				if (string.IsNullOrEmpty(offStr) == true)
				{
					return Resources.COMMON_0004;//デフォルトOFF
				}
				else
				{
					return offStr;
				}
			}

		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			return null;
		}
		#endregion
	}

	/// <summary>
	/// 0を表示しないコンバータ
	/// </summary>
	[ValueConversion(typeof(int), typeof(string))]
	public class NoZeroConverter : IValueConverter
	{
		#region IValueConverter メンバ

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is unboxed as int, so only boxed ints are accepted.
			int num = (int)value;

			// Zero shows as blank and any other number as its ToString text, e.g. 0 gives "" and
			// 15 gives "15".
			if (num == 0)
			{
				return string.Empty;//デフォルトない
			}
			else
			{
				return num.ToString();
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Converting back reverses this: blank text becomes 0.
			if (string.IsNullOrEmpty(value.ToString()) == true)
			{
				return 0;
			}
			else
			{
				int setnum = 0;
                // TryParse leaves setnum at 0 when parsing fails, so "abc" also becomes 0 while
                // "12" becomes 12.
                int.TryParse(value.ToString(), out setnum);
				return setnum;
			}
		}
		#endregion
	}

	/// <summary>
	/// グリッド幅コンバータ
	/// </summary>
	[ValueConversion(typeof(bool), typeof(GridLength))]
	public class GridLengthConverter : IValueConverter
	{
		#region IValueConverter メンバ

		/// <summary>
		/// Convert
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// True gives a star length of weight 1 that takes the remaining space; false sizes the
			// row or column to its content.
			if((bool)value)
            {
				return new GridLength(1, GridUnitType.Star);
            }
			else
            {
				return GridLength.Auto;
			}
		}

		/// <summary>
		/// ConvertBack
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
		#endregion
	}
}

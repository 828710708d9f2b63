/*
 * Writes a configured list of shader property values onto materials, both in the editor and in
 * play mode. Start or the Apply context-menu entry runs each MaterialSetting in order, which sets
 * one float or color by property name.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class ChangeMaterial : MonoBehaviour {

	[Serializable]
	public class MaterialSetting {
		public enum ParamType {
			FloatType,
			ColorType
		}

		[SerializeField] 
		private Material _material;

		[SerializeField] 
		private string _param;

		[SerializeField] 
		private ParamType _paramType;

		[SerializeField]
		private float _floatValue;

		[SerializeField]
		private Color _colorValue = Color.white;

		/// <summary>
		/// The stored value that does not match _paramType is ignored.
		/// </summary>
		public void Apply() {
			switch (_paramType) {
			case ParamType.ColorType:
				_material.SetColor(_param, _colorValue);
				break;
			case ParamType.FloatType:
				_material.SetFloat(_param, _floatValue);
				break;
			}
		}
	}

	[SerializeField]
	private MaterialSetting[] _settings;

	void Start() {
		Apply();
	}

	[ContextMenu("Apply")]
	private void Apply() {
		foreach (var setting in _settings) {
			setting.Apply();
		}
	}
}

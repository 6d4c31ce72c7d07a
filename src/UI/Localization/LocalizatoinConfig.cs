/*
 * Defines a localization asset that holds English and Chinese strings. Each string field is tagged
 * with a language, and the tagged fields are collected once into a static map that every instance
 * shares through TranslationFieldMap. English is the default language.
 */
namespace UI.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;
    using UnityEngine;

    [CreateAssetMenu(menuName = "Game Config/Localization Config")]
    public class LocalizatoinConfig : LocalizationObject<string>
    {
        /// <summary>
        /// Built when the class is first used, not per asset.
        /// </summary>
        private static readonly Dictionary<SystemLanguage, FieldInfo> FieldMap = CreateTranslationFieldMap<LocalizatoinConfig>();

        [LocalizationField(SystemLanguage.English)]
        [Multiline(10)]
        public string English;

        [LocalizationField(SystemLanguage.Chinese)]
        [Multiline(10)]
        public string Chinese;

        public override SystemLanguage DefaultLanguage
        {
            get { return SystemLanguage.English; }
        }

        protected override Dictionary<SystemLanguage, FieldInfo> TranslationFieldMap
        {
            get { return FieldMap; }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method compile only when
        /// UNITY_EDITOR is defined.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public void AddValidateAction(Action action)
        {
        }

        [Conditional("UNITY_EDITOR")]
        public void RemoveValidateAction(Action action)
        {
        }

        private void Awake()
        {
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Registers this asset with the shared LocalizationSetting from the editor menu.
        /// </summary>
        [ContextMenu("Add To Setting")]
        private void AddToSetting()
        {
            LocalizationSetting.Instance.AddConfig(this);
        }
    }
}

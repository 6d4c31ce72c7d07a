/*
 * Lets ScriptableObjects hold one value per language. Fields tagged with
 * LocalizationFieldAttribute are gathered by reflection into a language-to-field map, which
 * subclasses expose through TranslationFieldMap. Reads and writes then go through that map: the
 * current language is reduced to Chinese or English, and a missing language falls back to
 * DefaultLanguage. The implicit operator lets an instance be used directly as its TValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UI.Localization
{
    /// <summary>
    /// 为字段设置支持的语言
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizationFieldAttribute : Attribute
    {
        /// <summary>
        /// The language whose text the tagged field holds.
        /// </summary>
        public SystemLanguage SystemLanguage;

        public LocalizationFieldAttribute(SystemLanguage systemLanguage)
        {
            SystemLanguage = systemLanguage;
        }
    }

    public abstract class LocalizationObject<TValue> : ScriptableObject
    {
        /// <summary>
        /// 草拟默认语言
        /// 用于没能设置到其他语言的时候依然会有文本显示
        /// </summary>
        public abstract SystemLanguage DefaultLanguage { get; }

        protected abstract Dictionary<SystemLanguage, FieldInfo> TranslationFieldMap { get; }

        protected static Dictionary<SystemLanguage, FieldInfo> CreateTranslationFieldMap<TLocalizedObject>()
        {
            // GetFields() without binding flags returns public fields only. Static fields and
            // fields whose type is not exactly TValue are dropped. If two fields carry the same
            // language, ToDictionary throws.
            return typeof(TLocalizedObject).GetFields()
                .Where(fi => !fi.IsStatic && fi.FieldType == typeof(TValue))
                .Select(fi => new { fieldInfo = fi, attribute = Attribute.GetCustomAttribute(fi, typeof(LocalizationFieldAttribute)) as LocalizationFieldAttribute })
                .Where(o => o.attribute != null)
                .ToDictionary(o => o.attribute.SystemLanguage, o => o.fieldInfo);
        }

        /// <summary>
        /// 获取当前的翻译文本
        /// </summary>
        /// <returns></returns>
        public TValue GetTranslation()
        {
            // All three Chinese variants collapse to Chinese and every other language to English,
            // so only those two entries (or the default) are ever requested here.
            switch (TORVILOR.SettingReader.ScriptableObject.Language)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return GetTranslation(SystemLanguage.Chinese);
                default:
                    return GetTranslation(SystemLanguage.English);
            }
        }

        /// <summary>
        /// 获取对应语言的文本
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public TValue GetTranslation(SystemLanguage language)
        {
            FieldInfo fi;
            if (!TranslationFieldMap.TryGetValue(language, out fi))
            {
                // Falls back to the default language's field. If that is also absent from the map,
                // the indexer throws KeyNotFoundException.
                fi = TranslationFieldMap[DefaultLanguage];
            }
            // Reads the field on this instance by reflection and casts the boxed value back to
            // TValue.
            return (TValue)fi.GetValue(this);
        }

        /// <summary>
        /// 设置对应语言的文本
        /// </summary>
        /// <param name="language"></param>
        /// <param name="value"></param>
        public void SetTranslation(SystemLanguage language, TValue value)
        {
            FieldInfo fi;
            // Languages without a mapped field are ignored silently; nothing is written and there
            // is no fallback.
            if (TranslationFieldMap.TryGetValue(language, out fi))
            {
                fi.SetValue(this, value);
            }
        }

        public static implicit operator TValue(LocalizationObject<TValue> localizedObject)
        {
            // A null instance throws here, since the conversion calls an instance method.
            return localizedObject.GetTranslation();
        }
    }
}

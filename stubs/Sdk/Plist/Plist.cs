// Stand-in for the PlistCS reader (PlistCS.Plist): reads property lists through the plist-cil package.
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

namespace PlistCS
{
    /// <summary>
    /// Reads a property list (XML, binary or ASCII) into plain values: arrays as List&lt;object&gt;,
    /// dictionaries as Dictionary&lt;string, object&gt;, strings as string, integers as int (long when
    /// larger), reals as double, booleans as bool, dates as DateTime, data as byte[].
    /// </summary>
    public static class Plist
    {
        public static object readPlist(byte[] data)
        {
            return Convert(PropertyListParser.Parse(data));
        }

        public static object readPlist(string path)
        {
            return readPlist(File.ReadAllBytes(path));
        }

        static object Convert(NSObject value)
        {
            NSArray array = value as NSArray;
            if (array != null)
            {
                List<object> list = new List<object>(array.Count);
                foreach (NSObject item in array)
                {
                    list.Add(Convert(item));
                }
                return list;
            }
            NSDictionary dictionary = value as NSDictionary;
            if (dictionary != null)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (KeyValuePair<string, NSObject> pair in dictionary)
                {
                    result[pair.Key] = Convert(pair.Value);
                }
                return result;
            }
            NSString text = value as NSString;
            if (text != null)
            {
                return text.Content;
            }
            NSNumber number = value as NSNumber;
            if (number != null)
            {
                if (number.isBoolean())
                {
                    return number.ToBool();
                }
                if (number.isInteger())
                {
                    long whole = number.ToLong();
                    if (whole >= int.MinValue && whole <= int.MaxValue)
                    {
                        return (int)whole;
                    }
                    return whole;
                }
                return number.ToDouble();
            }
            NSDate date = value as NSDate;
            if (date != null)
            {
                return date.Date;
            }
            NSData bytes = value as NSData;
            if (bytes != null)
            {
                return bytes.Bytes;
            }
            return null;
        }
    }
}

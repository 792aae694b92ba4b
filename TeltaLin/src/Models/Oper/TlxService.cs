/*
 * Describes a service with an id, start and end labels, a kinds string and an integer kind list.
 * The name setter rewrites its input before storing it, so the getter can return text that differs
 * from what was assigned.
 */
using System;
using System.Collections.Generic;

namespace TeltaLin.Models.Oper {
    public class TlxService {
        private string _name;

        public Int32 service_id { get; set; }
        public string start_label { get; set; }
        public string end_label { get; set; }
        public string strkinds { get; set; }
        public List<int> intKindList { get; set; }

        public string name {
            get {
                return _name;
            }
            set {
                // Each space directly followed by an upper-case letter becomes '#'. For example,
                // "Fast Mail" is stored as "Fast#Mail", while "a b" is unchanged. A null value
                // throws here on ToCharArray.
                char[] chars = value.ToCharArray();
                int value_change_count = 0;
                // The loop stops one character short, so chars[i + 1] stays in range; a trailing
                // space is therefore never replaced.
                for (int i = 0; i < chars.Length - 1; i++) {
                    if (chars[i] == ' ' && char.IsUpper(chars[i + 1])) {
                        chars[i] = '#';
                        value_change_count++;
                    }
                }
                _name = new string(chars);
            }
        }
    }
}

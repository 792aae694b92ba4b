/*
 * Holds a service's id, labels, kinds text and kind id list. Setting name replaces each space that
 * precedes an uppercase letter with #, so "Telex Service" is stored as "Telex#Service" while
 * "telex service" stays unchanged.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    public class TlxService
    {
        private string _name;

        public int service_id { get; set; }
        public string start_label { get; set; }
        public string end_label { get; set; }
        public string strkinds { get; set; }
        public List<int> intKindList { get; set; }

        public string name
        {
            get { return _name; }
            set 
            {
                char[] letters = value.ToCharArray();
                // Stops one short of the end because each step reads the next character; assigning
                // null throws at ToCharArray.
                for (int j = 0; j < letters.Length - 1; j++)
                {
                    if (letters[j] == ' ' && char.IsUpper(letters[j + 1]))
                    {
                        letters[j] = '#';
                    }
                }
                _name = new string(letters);
            }
        }
    }
}

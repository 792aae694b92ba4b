/*
 * Holds caller and payer details for one call: three phone numbers, a name, p_address and
 * j_address, inn and kpp, the f_avance flag, the call id and the region id.
 */
namespace TeltaLin.Models.Oper {
    public class CallInfo {
        public string aon_phone { get; set; }
        public string oper_phone { get; set; }
        public string pay_phone { get; set; }
        public string abonent_name { get; set; }
        public string p_address { get; set; }
        public string j_address { get; set; }
        public string inn { get; set; }
        public string kpp { get; set; }
        public bool f_avance { get; set; }
        public int call_id { get; set; }
        public int region_id { get; set; }
    }
}

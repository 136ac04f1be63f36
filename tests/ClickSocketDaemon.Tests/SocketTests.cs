using System.Linq;
using ClickSocketDaemon.Services;
using Newtonsoft.Json.Linq;
using Xunit;
using static ClickSocketDaemon.Tests.TestSupport;

namespace ClickSocketDaemon.Tests
{
    public class SocketTests
    {
        [Fact]
        public void A_request_through_the_relay_gets_the_daemon_ack_and_a_thrown_SocketIOException_comes_back_as_error_with_code()
        {
            var c = new { c = "99030001", y = Today };
            // The ich rows are deleted through a join on it before the it rows they refer to.
            Sql("DELETE ich FROM ich JOIN it ON ch_itauto = it_auto WHERE it_chart = @c; DELETE FROM it WHERE it_chart = @c; DELETE FROM wj WHERE wj_chart = @c", c);
            Sql(@"INSERT INTO wj (wj_chart, wj_suname, wj_sex) VALUES (@c, '소켓환자', 'F');
INSERT INTO it (it_chart, it_ibymd) VALUES (@c, @y);
INSERT INTO ich (ch_itauto, ch_yuhyung, ch_startymd, ch_endymd, ch_jabo) VALUES (LAST_INSERT_ID(), '1', @y, '', '0')", c);
            Connect<ISockIOWebAppService>("room-sock");

            var ack = Emit("/web-app", "room-sock", "getPatient", new { chartNo = c.c });
            Assert.Equal(new[] { c.c, "소켓환자", "F", c.y }, new[] { "chartNo", "suName", "sex", "ibYmd" }.Select(k => (string)ack[k]));
            // A successful ack carries no error key.
            Assert.Null(ack["error"]);

            ack = Emit("/web-app", "room-sock", "getPatient", new { chartNo = "99999999" });
            // A patient who is not found comes back with an empty code, while the account failure
            // below comes back with a null code.
            Assert.Equal("입원환자 정보를 찾을 수 없습니다.", (string)ack["error"]);
            Assert.Equal("", (string)ack["code"]);
            ack = Emit("/web-app", "room-sock", "winAccountVerification", new { userId = "nobody-sock", password = "x" });
            Assert.Equal("계정 정보가 잘못됐습니다.", (string)ack["error"]);
            Assert.Equal(JTokenType.Null, ack["code"].Type);
        }
    }
}

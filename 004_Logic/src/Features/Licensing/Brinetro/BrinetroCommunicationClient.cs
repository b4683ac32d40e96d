/*
 * Sends key-value pairs to a URL as one form field and returns the decoded text reply. The pairs
 * are joined as "key=value;", XOR-ed byte by byte with a repeating constant key, Base64-encoded
 * and posted as "code". The reply is Base64-decoded and XOR-ed with the same key. XOR is its own
 * inverse, so the single Decode method serves both directions.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;

namespace Logic.Features.Licensing.Brinetro;

public class BrinetroCommunicationClient : IBrinetroCommunicationClient
{
    private const string ComunicationKey = "COMMUNICATION_KEY_PLACEHOLDER";

    public async Task<string> PostRequest(string url, Dictionary<string, string> data)
    {
        //Brinetro have problems with higher versions
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

        Uri uri = new Uri(url);

        string reqParams = "";
        foreach (var item in data)
        {
            // Pairs follow dictionary enumeration order, and keys or values are not escaped.
            reqParams += item.Key + "=" + item.Value + ";";
        }

        reqParams = Convert.ToBase64String(Decode(reqParams));

        FormUrlEncodedContent content = new FormUrlEncodedContent(new Dictionary<string, string> { { "code", reqParams } });

        using var httpClient = new HttpClient();


        // A non-success status does not throw here; its body is read and decoded like any other. A
        // body that is not Base64 makes FromBase64String throw.
        HttpResponseMessage response = await httpClient.PostAsync(uri, content);

        string responseText = await response.Content.ReadAsStringAsync();

        byte[] decodedText = Convert.FromBase64String(responseText);

        // The process default encoding converts bytes to characters before the XOR and back again
        // afterwards.
        return Encoding.Default.GetString(Decode(Encoding.Default.GetString(decodedText)));
    }

    protected byte[] Decode(string response)
    {
        byte[] inBytes = new byte[response.Length];
        for (int i = 0; i < response.Length; i++)
        {
            // The key index wraps with modulo, so text longer than the key reuses it from the
            // start. The cast keeps only the low byte of each XOR result.
            inBytes[i] = (byte)(response[i] ^ ComunicationKey[i % ComunicationKey.Length]);
        }

        return inBytes;
    }
}

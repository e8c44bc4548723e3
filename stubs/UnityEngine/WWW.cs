// Stand-in for the Unity engine's WWW (not the engine's code): a web request (GET, or POST of a form) that runs
// in the background; isDone turns true when it has ended, and then error is null on success or tells what went
// wrong (a status other than 2xx included). Requests time out after 10 s. As on a device, where a frame takes its
// time, a request still running makes isDone wait for it up to one frame's time (the host's frames take none).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task fetch;
		private string failure;
		private byte[] body = new byte[0];
		private Texture2D image;

		public WWW(string url) : this(url, null) {
		}

		public WWW(string url, WWWForm form) {
			this.url = url;
			fetch = Task.Run(() => Fetch(form));
		}

		public string url { get; }
		public bool isDone { get { return fetch.Wait(TimeSpan.FromSeconds(EngineHost.FrameTime)); } }
		public string error { get { return failure; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(body); } }

		// A blank texture, of the size of the image when the answer is a PNG (else 8 x 8).
		public Texture2D texture {
			get {
				if (image == null) {
					bool png = body.Length >= 24 && body[1] == 'P' && body[2] == 'N' && body[3] == 'G';
					image = new Texture2D(png ? ReadInt(16) : 8, png ? ReadInt(20) : 8, TextureFormat.RGB24, false);
				}
				return image;
			}
		}

		// Escapes the text for use in a URL (a space becomes '+').
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		private async Task Fetch(WWWForm form) {
			try {
				using (HttpResponseMessage response = form == null
						? await client.GetAsync(url)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields))) {
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) {
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				failure = e is TaskCanceledException ? "The request timed out" : e.Message;
			}
		}

		private int ReadInt(int at) { return body[at] << 24 | body[at + 1] << 16 | body[at + 2] << 8 | body[at + 3]; }
	}
}

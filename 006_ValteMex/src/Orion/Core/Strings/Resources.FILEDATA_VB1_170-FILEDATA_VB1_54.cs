/*
 * Exposes a block of named string resources as static read-only properties on the partial
 * Resources class. Each getter passes its own name, as a string key, to the class's
 * ResourceManager together with resourceCulture, and returns whatever comes back. Nothing is
 * stored in these properties, so every read repeats the lookup and reflects the culture set at
 * that moment. The properties are ordered by the ordinal text of their names rather than by
 * number, which is why the run starts at FILEDATA_VB1_170 and ends at FILEDATA_VB1_54, with
 * entries such as 18, 2, 3, 4 and 5 placed among longer numbers that share their leading digits.
 */
namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {

        /// <summary>
        /// The literal key in the getter has to match the resource entry's name exactly, including
        /// case, because ResourceManager compares names case-sensitively unless IgnoreCase is set.
        /// The property name and the key are separate pieces of text. Renaming the property leaves
        /// the lookup unchanged, while editing only the literal makes the property return a
        /// different entry or null. There is no setter, so a value can only be changed in the
        /// resource data, not through this property.
        /// </summary>
        public static string FILEDATA_VB1_170 {
            get {
                // GetString with a culture argument uses the current thread's UI culture when that
                // argument is null. It then walks the fallback chain from specific culture to
                // neutral culture to the invariant resources until it finds the key. If no
                // resource set in that chain has the key, it returns null instead of throwing, so
                // a reader of this property must allow for null. If the entry exists but holds a
                // non-string object, GetString throws InvalidOperationException.
                return ResourceManager.GetString("FILEDATA_VB1_170", resourceCulture);
            }
        }

        /// <summary>
        /// Every getter in this run follows the same pattern as FILEDATA_VB1_170. Only the key
        /// literal differs, and it repeats the property name.
        /// </summary>
        public static string FILEDATA_VB1_171 {
            get {
                // The resource set for a culture is loaded once and cached by the ResourceManager.
                // Later reads of this or any other property here find the string in that cache
                // instead of reloading resource data.
                return ResourceManager.GetString("FILEDATA_VB1_171", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_172 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_172", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_173 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_173", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_174 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_174", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_175 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_175", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_176 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_176", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_177 {
            get {
                // resourceCulture is read at the moment of the call and not captured when the
                // class loads. Setting it to another culture changes what this and every later
                // read returns. Strings that callers already hold do not change.
                return ResourceManager.GetString("FILEDATA_VB1_177", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_178 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_178", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_179 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_179", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_18 sits between 179 and 180 because names are compared character by
        /// character. After the shared prefix "FILEDATA_VB1_1", '7' sorts before '8', so 179 comes
        /// before 18. Then 18 is a prefix of 180, and the shorter name sorts first, giving 179, 18,
        /// 180.
        /// </summary>
        public static string FILEDATA_VB1_18 {
            get {
                // As with every getter here, this key contains no number formatting. The literal
                // "FILEDATA_VB1_18" is looked up as written, so an entry named with a leading
                // zero, such as "FILEDATA_VB1_018", would not match it.
                return ResourceManager.GetString("FILEDATA_VB1_18", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_180 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_180", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_181 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_181", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_182 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_182", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_183 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_183", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_184 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_184", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_185 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_185", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_186 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_186", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_187 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_187", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_188 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_188", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_189 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_189", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_19 falls between 189 and 190 by the same ordinal rule. "189" and "19" first
        /// differ at the second digit, where '8' &lt; '9'. "19" is then a prefix of "190", so it
        /// sorts ahead of it.
        /// </summary>
        public static string FILEDATA_VB1_19 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_19", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_190 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_190", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_191 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_191", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_192 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_192", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_193 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_193", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_194 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_194", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_195 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_195", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_196 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_196", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_197 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_197", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_198 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_198", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_199 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_199", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_2 comes after 199 because the first digit decides: '1' &lt; '2', so every
        /// name starting "FILEDATA_VB1_1" precedes it. It comes before 20 because "2" is a prefix
        /// of "20".
        /// </summary>
        public static string FILEDATA_VB1_2 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_2", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_20 precedes 200 only because it is the shorter of two names where one is a
        /// prefix of the other. Numerically the two values are far apart, but the ordering here
        /// never looks at numeric value.
        /// </summary>
        public static string FILEDATA_VB1_20 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_20", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_200 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_200", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_201 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_201", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_202 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_202", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_203 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_203", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_204 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_204", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_205 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_205", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_206 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_206", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_207 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_207", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_208 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_208", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_209 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_209", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_21 follows 209 because "209" and "21" first differ at the second digit,
        /// where '0' &lt; '1'. It precedes 210 because it is a prefix of "210". The pattern 2x9,
        /// then 2(x+1), then 2(x+1)0 repeats through 22 to 29 below.
        /// </summary>
        public static string FILEDATA_VB1_21 {
            get {
                // The lookup happens inside the getter, so a missing or misspelled entry only
                // shows up when the property is actually read. Compiling or loading the class does
                // not detect it.
                return ResourceManager.GetString("FILEDATA_VB1_21", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_210 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_210", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_211 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_211", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_212 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_212", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_213 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_213", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_214 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_214", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_215 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_215", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_216 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_216", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_217 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_217", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_218 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_218", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_219 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_219", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_22 is placed by the same comparison: after 219, since '1' &lt; '2' at the
        /// second digit, and before 220, of which it is a prefix.
        /// </summary>
        public static string FILEDATA_VB1_22 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_22", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_220 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_220", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_221 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_221", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_222 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_222", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_223 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_223", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_224 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_224", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_225 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_225", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_226 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_226", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_227 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_227", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_228 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_228", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_229 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_229", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_23 follows 229 and precedes 230. Inserting a new numbered entry in this
        /// file means finding its place by this character order, not by counting upward.
        /// </summary>
        public static string FILEDATA_VB1_23 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_23", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_230 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_230", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_231 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_231", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_232 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_232", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_233 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_233", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_234 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_234", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_235 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_235", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_236 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_236", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_237 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_237", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_238 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_238", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_239 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_239", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_24 sits after 239 and before 240. Each two-digit name appears exactly once
        /// in its position, just ahead of the three-digit names that extend it.
        /// </summary>
        public static string FILEDATA_VB1_24 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_24", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_240 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_240", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_241 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_241", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_242 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_242", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_243 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_243", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_244 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_244", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_245 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_245", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_246 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_246", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_247 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_247", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_248 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_248", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_249 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_249", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_25 follows 249 and precedes 250. For example, comparing "249" with "25":
        /// '2' = '2', then '4' &lt; '5', so 249 is first.
        /// </summary>
        public static string FILEDATA_VB1_25 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_25", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_250 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_250", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_251 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_251", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_252 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_252", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_253 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_253", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_254 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_254", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_255 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_255", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_256 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_256", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_257 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_257", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_258 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_258", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_259 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_259", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_26 sits between 259 and 260 under the same ordinal rule.
        /// </summary>
        public static string FILEDATA_VB1_26 {
            get {
                // Because the property is static, callers read it on the class itself, and no
                // Resources instance is needed. Two reads can return different text if
                // resourceCulture or the thread's UI culture changes between them.
                return ResourceManager.GetString("FILEDATA_VB1_26", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_260 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_260", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_261 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_261", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_262 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_262", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_263 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_263", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_264 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_264", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_265 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_265", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_266 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_266", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_267 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_267", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_268 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_268", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_269 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_269", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_27 follows 269 and precedes 270.
        /// </summary>
        public static string FILEDATA_VB1_27 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_27", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_270 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_270", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_271 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_271", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_272 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_272", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_273 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_273", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_274 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_274", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_275 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_275", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_276 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_276", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_277 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_277", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_278 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_278", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_279 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_279", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_28 follows 279 and precedes 280.
        /// </summary>
        public static string FILEDATA_VB1_28 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_28", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_280 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_280", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_281 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_281", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_282 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_282", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_283 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_283", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_284 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_284", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_285 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_285", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_286 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_286", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_287 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_287", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_288 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_288", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_289 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_289", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_29 follows 289 and precedes 290. The last name starting with "29" is 299,
        /// after which the first digit moves on to 3.
        /// </summary>
        public static string FILEDATA_VB1_29 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_29", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_290 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_290", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_291 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_291", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_292 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_292", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_293 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_293", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_294 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_294", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_295 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_295", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_296 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_296", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_297 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_297", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_298 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_298", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_299 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_299", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_3 comes after 299 because its first digit '3' is greater than '2', and
        /// before 30 because "3" is a prefix of "30". This mirrors the placement of FILEDATA_VB1_2
        /// after 199.
        /// </summary>
        public static string FILEDATA_VB1_3 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_3", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_30 precedes 300 as the shorter of a prefix pair. After it the three-digit
        /// names 300 to 309 follow, and only then comes 31.
        /// </summary>
        public static string FILEDATA_VB1_30 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_30", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_300 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_300", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_301 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_301", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_302 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_302", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_303 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_303", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_304 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_304", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_305 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_305", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_306 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_306", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_307 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_307", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_308 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_308", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_309 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_309", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_31 follows 309 and precedes 310. "309" and "31" first differ at the second
        /// digit, where '0' &lt; '1'.
        /// </summary>
        public static string FILEDATA_VB1_31 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_31", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_310 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_310", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_311 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_311", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_312 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_312", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_313 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_313", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_314 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_314", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_315 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_315", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_316 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_316", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_317 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_317", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_318 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_318", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_319 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_319", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_32 follows 319 and precedes 320.
        /// </summary>
        public static string FILEDATA_VB1_32 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_32", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_320 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_320", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_321 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_321", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_322 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_322", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_323 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_323", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_324 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_324", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_325 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_325", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_326 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_326", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_327 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_327", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_328 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_328", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_329 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_329", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_33 follows 329 and precedes 330. The three-digit names after it stop at
        /// 336, so the next name whose second digit is higher is 34.
        /// </summary>
        public static string FILEDATA_VB1_33 {
            get {
                // The returned string is the stored text as is. Any placeholders it contains are
                // not filled in here, so formatting, if any, is up to the caller.
                return ResourceManager.GetString("FILEDATA_VB1_33", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_330 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_330", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_331 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_331", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_332 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_332", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_333 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_333", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_334 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_334", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_335 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_335", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_336 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_336", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_34 directly follows 336 because "336" and "34" first differ at the second
        /// digit, where '3' &lt; '4'. No three-digit name beginning "34" appears after it. From
        /// here on the names are two-digit, or one-digit for 4 and 5, and ordinal and numeric order
        /// agree except where 4 and 5 are placed.
        /// </summary>
        public static string FILEDATA_VB1_34 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_34", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_35 follows 34 directly. With no three-digit names between them, "34" &lt;
        /// "35" by the last digit alone.
        /// </summary>
        public static string FILEDATA_VB1_35 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_35", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_36 continues the plain two-digit sequence.
        /// </summary>
        public static string FILEDATA_VB1_36 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_36", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_37 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_37", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_38 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_38", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_39 is the last name beginning with '3'. The next name, FILEDATA_VB1_4, has
        /// a higher first digit.
        /// </summary>
        public static string FILEDATA_VB1_39 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_39", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_4 comes after 39 because '3' &lt; '4' at the first digit, and before 40
        /// because "4" is a prefix of "40".
        /// </summary>
        public static string FILEDATA_VB1_4 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_4", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_40 follows 4 as the longer name of a prefix pair, and is followed by 41
        /// through 49 in plain order.
        /// </summary>
        public static string FILEDATA_VB1_40 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_40", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_41 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_41", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_42 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_42", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_43 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_43", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_44 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_44", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_45 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_45", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_46 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_46", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_47 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_47", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_48 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_48", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_49 is the last name beginning with '4'.
        /// </summary>
        public static string FILEDATA_VB1_49 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_49", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_5 comes after 49 since '4' &lt; '5' at the first digit, and before 50 since
        /// "5" is a prefix of "50".
        /// </summary>
        public static string FILEDATA_VB1_5 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_5", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_50 starts the last plain two-digit run, 50 to 54.
        /// </summary>
        public static string FILEDATA_VB1_50 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_50", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_51 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_51", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_52 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_52", resourceCulture);
            }
        }

        public static string FILEDATA_VB1_53 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_53", resourceCulture);
            }
        }

        /// <summary>
        /// FILEDATA_VB1_54 is the last name in this ordinal run. A name such as 55 would sort after
        /// it, while 6 would sort after every name beginning with '5'.
        /// </summary>
        public static string FILEDATA_VB1_54 {
            get {
                // This getter behaves like every other one in the file. It returns the entry for
                // the effective culture or a fallback culture, returns null when the key exists in
                // none of them, and performs a fresh lookup on each read.
                return ResourceManager.GetString("FILEDATA_VB1_54", resourceCulture);
            }
        }
    }
}

namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string CWLIBCODE_MD0_2 {
            get {
                return ResourceManager.GetString("CWLIBCODE_MD0_2", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_MD0_3 {
            get {
                return ResourceManager.GetString("CWLIBCODE_MD0_3", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_MD0_4 {
            get {
                return ResourceManager.GetString("CWLIBCODE_MD0_4", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_PF0_1 {
            get {
                return ResourceManager.GetString("CWLIBCODE_PF0_1", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_PS0_1 {
            get {
                return ResourceManager.GetString("CWLIBCODE_PS0_1", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_PS0_2 {
            get {
                return ResourceManager.GetString("CWLIBCODE_PS0_2", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_PS0_3 {
            get {
                return ResourceManager.GetString("CWLIBCODE_PS0_3", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_SO0_2 {
            get {
                return ResourceManager.GetString("CWLIBCODE_SO0_2", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TD0_1 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TD0_1", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TD0_2 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TD0_2", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_1 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_1", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_10 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_10", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_100 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_100", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_101 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_101", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_102 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_102", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_103 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_103", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_104 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_104", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_105 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_105", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_106 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_106", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_107 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_107", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_108 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_108", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_109 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_109", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_11 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_11", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_110 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_110", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_111 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_111", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_112 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_112", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_113 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_113", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_114 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_114", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_115 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_115", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_116 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_116", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_117 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_117", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_118 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_118", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_119 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_119", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_12 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_12", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_120 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_120", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_121 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_121", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_122 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_122", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_123 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_123", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_124 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_124", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_125 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_125", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_126 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_126", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_127 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_127", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_128 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_128", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_129 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_129", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_13 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_13", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_130 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_130", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_131 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_131", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_132 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_132", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_133 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_133", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_134 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_134", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_135 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_135", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_136 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_136", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_137 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_137", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_138 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_138", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_139 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_139", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_14 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_14", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_140 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_140", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_141 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_141", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_142 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_142", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_143 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_143", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_144 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_144", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_145 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_145", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_146 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_146", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_147 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_147", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_148 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_148", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_149 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_149", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_15 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_15", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_150 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_150", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_151 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_151", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_152 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_152", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_153 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_153", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_154 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_154", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_155 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_155", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_156 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_156", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_157 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_157", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_158 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_158", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_159 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_159", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_16 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_16", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_160 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_160", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_161 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_161", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_162 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_162", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_163 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_163", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_164 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_164", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_165 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_165", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_166 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_166", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_167 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_167", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_168 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_168", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_169 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_169", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_17 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_17", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_172 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_172", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_173 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_173", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_174 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_174", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_175 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_175", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_176 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_176", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_177 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_177", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_178 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_178", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_179 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_179", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_18 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_18", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_181 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_181", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_182 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_182", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_183 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_183", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_184 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_184", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_185 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_185", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_186 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_186", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_189 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_189", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_19 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_19", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_190 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_190", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_191 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_191", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_192 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_192", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_193 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_193", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_194 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_194", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_195 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_195", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_196 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_196", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_197 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_197", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_198 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_198", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_199 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_199", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_2 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_2", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_20 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_20", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_200 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_200", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_201 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_201", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_202 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_202", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_203 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_203", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_204 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_204", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_205 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_205", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_206 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_206", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_207 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_207", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_208 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_208", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_209 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_209", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_21 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_21", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_210 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_210", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_211 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_211", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_212 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_212", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_213 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_213", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_214 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_214", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_215 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_215", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_216 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_216", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_217 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_217", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_218 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_218", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_219 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_219", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_22 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_22", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_220 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_220", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_221 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_221", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_222 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_222", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_223 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_223", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_224 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_224", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_225 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_225", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_226 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_226", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_227 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_227", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_228 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_228", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_229 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_229", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_23 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_23", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_230 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_230", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_231 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_231", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_232 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_232", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_233 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_233", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_234 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_234", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_235 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_235", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_236 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_236", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_237 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_237", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_238 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_238", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_239 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_239", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_240 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_240", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_241 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_241", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_242 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_242", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_243 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_243", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_244 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_244", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_245 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_245", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_246 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_246", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_247 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_247", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_248 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_248", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_249 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_249", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_25 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_25", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_250 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_250", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_251 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_251", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_252 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_252", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_253 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_253", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_254 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_254", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_255 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_255", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_256 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_256", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_257 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_257", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_258 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_258", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_259 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_259", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_260 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_260", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_261 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_261", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_262 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_262", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_263 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_263", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_264 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_264", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_265 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_265", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_266 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_266", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_267 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_267", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_268 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_268", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_269 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_269", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_27 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_27", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_270 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_270", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_271 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_271", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_272 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_272", resourceCulture);
            }
        }
        
        public static string CWLIBCODE_TM0_273 {
            get {
                return ResourceManager.GetString("CWLIBCODE_TM0_273", resourceCulture);
            }
        }
    }
}

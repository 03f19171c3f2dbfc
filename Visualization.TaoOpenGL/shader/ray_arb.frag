#extension GL_ARB_texture_rectangle : enable
// Casts one ray from this front-face point to the back-face point stored in tex2.
uniform sampler3D tex0;     // volume, density = raw / 4096
uniform sampler1D tex1;     // transfer function, RGBA over density 0 to 1
uniform sampler2DRect tex2; // back faces: exit point as colour, viewport-sized
uniform sampler3D tex3;     // gradients, each component stored as (g + 1) / 2
uniform int renderMethod;   // 0 MIP, 1 FTB, 2 AVG, 3 first hit
uniform float dStepUser;    // step length in texture coordinates
uniform float ftbThresh;    // FTB: stops at opacity 1 - ftbThresh; first hit: density to hit
uniform int usePhong;
uniform vec3 inLight;       // light direction in eye space
uniform float mySpecular;   // specular exponent
uniform mat4 invRotationMat;

const int MAX_STEPS = 2000;

vec3 shade(vec3 color, vec3 pos, vec3 view)
{
	vec3 gradient = texture3D(tex3, pos).rgb * 2.0 - 1.0;
	if (usePhong == 0 || length(gradient) < 0.01)
		return color;
	vec3 n = -normalize(gradient);
	if (dot(n, view) < 0.0)
		n = -n;
	vec3 l = normalize((invRotationMat * vec4(inLight, 0.0)).xyz);
	float diffuse = max(dot(n, l), 0.0);
	float specular = diffuse > 0.0 ? pow(max(dot(reflect(-l, n), view), 0.0), mySpecular) : 0.0;
	return color * (0.2 + 0.8 * diffuse) + vec3(specular);
}

void main()
{
	vec3 entry = gl_Color.rgb;
	vec3 ray = texture2DRect(tex2, gl_FragCoord.xy).rgb - entry;
	float rayLength = length(ray);
	if (rayLength < 0.0001)
		discard;
	vec3 dir = ray / rayLength;
	float stepSize = max(dStepUser, 0.0005);

	float maxDensity = 0.0;
	float sum = 0.0;
	int count = 0;
	vec4 acc = vec4(0.0);
	for (int i = 0; i < MAX_STEPS; i++) {
		float t = float(i) * stepSize;
		if (t > rayLength)
			break;
		vec3 pos = entry + t * dir;
		float density = texture3D(tex0, pos).r;
		if (renderMethod == 0) {
			maxDensity = max(maxDensity, density);
		} else if (renderMethod == 2) {
			sum += density;
			count++;
		} else if (renderMethod == 1) {
			vec4 color = texture1D(tex1, density);
			if (color.a > 0.0) {
				color.rgb = shade(color.rgb, pos, -dir);
				acc.rgb += (1.0 - acc.a) * color.a * color.rgb;
				acc.a += (1.0 - acc.a) * color.a;
				if (acc.a >= 1.0 - ftbThresh)
					break;
			}
		} else if (density >= ftbThresh) {
			vec4 color = texture1D(tex1, density);
			gl_FragColor = vec4(shade(color.rgb, pos, -dir), 1.0);
			return;
		}
	}

	if (renderMethod == 0)
		gl_FragColor = texture1D(tex1, maxDensity);
	else if (renderMethod == 2)
		gl_FragColor = texture1D(tex1, count > 0 ? sum / float(count) : 0.0);
	else if (renderMethod == 1 && acc.a > 0.0)
		gl_FragColor = vec4(acc.rgb / acc.a, acc.a); // blended over the black background

	else
		discard;
}

// Per-pixel Phong lighting: ambient, diffuse and a white specular highlight.
uniform vec3 lightPos; // eye space
varying vec3 normal;
varying vec3 position;

void main()
{
	vec3 base = vec3(0.8, 0.35, 0.2);
	vec3 n = normalize(normal);
	vec3 l = normalize(lightPos - position);
	vec3 v = normalize(-position);
	float diffuse = max(dot(n, l), 0.0);
	float specular = diffuse > 0.0 ? pow(max(dot(reflect(-l, n), v), 0.0), 32.0) : 0.0;
	gl_FragColor = vec4(base * (0.15 + 0.75 * diffuse) + vec3(specular), 1.0);
}
